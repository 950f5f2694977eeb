using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Runtime.Serialization.Formatters.Binary;
using Prime31;

public static class Data
{
	private static string fileName = "data.std";
	private static Hashtable saveData;
	
	private sealed class SaveDataBinder : System.Runtime.Serialization.SerializationBinder
	{
		public override System.Type BindToType(string assemblyName, string typeName)
		{
			System.Type type = System.Type.GetType(typeName + ", " + assemblyName);
			if(type == null || type.Assembly != typeof(object).Assembly)
				throw new System.Runtime.Serialization.SerializationException("Unexpected type in save data: " + typeName);
			
			return type;
		}
	}
	
	private static string PlatformPath()
	{
		#if UNITY_ANDROID
		return Application.persistentDataPath + "/" + fileName;
		#else
		return Application.persistentDataPath + "/" + fileName;
		#endif
	}

	public static bool Exists()
	{
		return File.Exists(PlatformPath());
	}

	private static void Serialize()
	{
		FileStream stream = new FileStream(PlatformPath(), FileMode.Create);
		BinaryFormatter formatter = new BinaryFormatter();
		
		if(saveData != null || saveData.Count > 0)
		{
			formatter.Serialize(stream, saveData);
		}

		stream.Close();
	}

	private static void Deserialize()
	{
		FileStream stream = new FileStream(PlatformPath(), FileMode.OpenOrCreate);
		BinaryFormatter formatter = new BinaryFormatter();
		formatter.Binder = new SaveDataBinder();
		
		if(stream.Length > 0L)
		{
			saveData = (Hashtable)formatter.Deserialize(stream);
		}
		else
		{
			saveData = new Hashtable();
		}
		stream.Close();
	}

	public static void Save()
	{
		if(saveData == null)
			return;
		
		Serialize();
	}

	public static void Load()
	{
		if(!IsDataLoaded())
			Deserialize();
	}
	
	public static bool IsDataLoaded()
	{
		return (saveData != null);
	}

	public static void AddSaveData(string dataKey, object dataValue)
	{
		if(saveData == null)
			Load();
		
		if(saveData.ContainsKey(dataKey))
		{
			saveData[dataKey] = dataValue;
		}
		else
		{
			saveData.Add(dataKey, dataValue);
		}
		Save();
	}

	public static object GetSaveDataForKey(string dataKey)
	{
		if(saveData == null)
			Load();
		
		if(saveData.ContainsKey(dataKey))
		{
			return saveData[dataKey];
		}
		
		return "0";
	}

	public static object GetSaveDataForKey(string dataKey, object defaultValue)
	{
		if(saveData == null)
			Load();
		
		if(saveData.ContainsKey(dataKey))
		{
			return saveData[dataKey];
		}
		
		return defaultValue;

	}

	public static bool IsDataForKey(string dataKey)
	{
		if(saveData == null)
			Load();
		
		return saveData.ContainsKey(dataKey);
	}
	
	public static void DumpData()
	{
		if(!IsDataLoaded())
			Load();
		
		Dictionary<string, object> data = saveData.toDictionary();
		
		System.Text.StringBuilder sb = new System.Text.StringBuilder();
		sb.AppendLine(data.Count.ToString());
		
		foreach(
		KeyValuePair<string,object> kvp in data)
		{
			sb.AppendLine(kvp.Key.ToString() + " : " + kvp.Value.ToString());
		}
		
		Debug.Log(sb.ToString());
	}
}
