/*
 * Supplies loot values and loot-pack sizes through static fields. Start fills them from save data,
 * falling back to built-in defaults, then keeps the object across scene loads and downloads an XML
 * file. If that succeeds, the parsed values replace the fields and are saved, so the next launch
 * starts from them. Until the download finishes, or if it fails, the saved or default values stay
 * in use.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System.Xml;
using System.IO;

public class OnlineLootData : MonoBehaviour {


		

		public static int gem_value;
		public static int money_value;
		public static int piggy_value;
		public static int egg_value;


		public static int lootPackOneValue;
		public static int lootPackTwoValue;
		public static int lootPackThreeValue;


		void Start () {

			gem_value = (int)Data.GetSaveDataForKey ("gem_value", 5);

			money_value = (int)Data.GetSaveDataForKey ("money_value", 10);

			piggy_value = (int)Data.GetSaveDataForKey ("piggy_value", 50);

			egg_value = (int)Data.GetSaveDataForKey ("egg_value", 150);


			lootPackOneValue = (int)Data.GetSaveDataForKey ("lootPackOneValue", 50000);
			lootPackTwoValue = (int)Data.GetSaveDataForKey ("lootPackTwoValue", 500000);
			lootPackThreeValue = (int)Data.GetSaveDataForKey ("lootPackThreeValue", 1500000);


			DontDestroyOnLoad (gameObject);
				// The object must outlive scene changes, or the coroutine would stop with it
				// before the download completes.
				StartCoroutine (LoadData ());
		}
	
		


		
	IEnumerator LoadData(){
	
		WWW www = new WWW ("http://www.solnolix.com/appdata/bankjob/loot.xml");
		yield return www;	
		if (www.error == null) {
			
			ParseData(www.text);
		} else {

			Debug.Log("Online Game Data Download Error: "+ www.error);
		}
	}
	
	    void ParseData(string data){
	
			
			
		// The reader only moves forward, so the elements must appear in this order; each lookup
		// starts after the previous value.
		using (XmlReader xmlReader = XmlReader.Create(new StringReader(data))) {
	
			xmlReader.ReadToFollowing ("gem_value");
			gem_value = xmlReader.ReadElementContentAsInt ();
		
			xmlReader.ReadToFollowing ("money_value");
			money_value = xmlReader.ReadElementContentAsInt ();
		
			xmlReader.ReadToFollowing ("piggy_value");
			piggy_value = xmlReader.ReadElementContentAsInt ();
		
			xmlReader.ReadToFollowing ("egg_value");
			egg_value = xmlReader.ReadElementContentAsInt ();

			xmlReader.ReadToFollowing ("loot_pack_one_value");
			lootPackOneValue = xmlReader.ReadElementContentAsInt ();
			
			xmlReader.ReadToFollowing ("loot_pack_two_value");
			lootPackTwoValue = xmlReader.ReadElementContentAsInt ();
			
			xmlReader.ReadToFollowing ("loot_pack_three_value");
			lootPackThreeValue = xmlReader.ReadElementContentAsInt ();
			
		

		}

			// Saving happens only after every value has parsed.
			Data.AddSaveData ("gem_value", gem_value);
			Data.AddSaveData ("money_value", money_value);
			Data.AddSaveData ("piggy_value", piggy_value);
			Data.AddSaveData ("egg_value", egg_value);

			Data.AddSaveData ("lootPackOneValue", lootPackOneValue);
			Data.AddSaveData ("lootPackTwoValue", lootPackTwoValue);
			Data.AddSaveData ("lootPackThreeValue", lootPackThreeValue);

			Debug.Log (data);

	}

	public static int GetValueForPack(string identifier){
	
		int value = 0;
	
		// Identifiers are checked in order, so one holding both 07 and 08 gets pack one, and one
		// matching none returns 0.
		if(identifier.Contains ("07")){
		
			value = lootPackOneValue;
		}else if(identifier.Contains ("08")){
		
			value = lootPackTwoValue;
		}else if(identifier.Contains ("09")){
		
			value = lootPackThreeValue;
		}
	
	
		return value;
	}
	
}
