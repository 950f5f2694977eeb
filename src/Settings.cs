/// <summary>
/// The player's settings, kept in the save data; reached through Instance without a scene object.
/// </summary>
public class Settings
{
	public class EVENT
	{
		public const string SOUND_TOGGLED_ON = "Sound Toggled On";
		public const string SOUND_TOGGLED_OFF = "Sound Toggled Off";
	}

	private static Settings instance;
	public static Settings Instance
	{
		get
		{
			if(instance == null)
				instance = new Settings();
			return instance;
		}
	}

	public bool SoundEnabled
	{
		get
		{
			return (bool)Data.GetSaveDataForKey("SoundEnabled", true);
		}
		set
		{
			Data.AddSaveData("SoundEnabled", value);
			EventManager.DispatchEvent(value ? EVENT.SOUND_TOGGLED_ON : EVENT.SOUND_TOGGLED_OFF);
		}
	}

	public bool BetsEnabled
	{
		get
		{
			return (bool)Data.GetSaveDataForKey("BetsEnabled", true);
		}
	}
}
