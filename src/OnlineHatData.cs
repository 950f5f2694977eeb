/*
 * Downloads a hat price list once per app run and exposes it through GetPrice. Awake keeps only
 * the first instance, keeps it across scene loads and starts the download coroutine. On success
 * ParseData reads ten price elements, writes each to Data save storage and dispatches
 * DATA_DOWNLOADED so listeners can refresh. Until then, or after a failed download, GetPrice
 * returns the caller's default.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System.Xml;
using System.IO;

public class OnlineHatData : MonoBehaviour 
{
	public	class EVENT{
        public const string DATA_DOWNLOADED = "Hat Data Downloaded";
	}
	
	private static OnlineHatData _instance = null;
	private Dictionary<string, int> _hatPrices = null;
	
	public 	static OnlineHatData 	Instance 			{ get { return _instance; 			} }
	
	void Awake(){
		// A second copy arriving with a new scene destroys itself, so only one download runs.
		if(_instance != null){
			Destroy(gameObject);
			return;
		}
		
		_instance = this;
		_hatPrices = new Dictionary<string, int>();
		DontDestroyOnLoad(gameObject);
		StartCoroutine(LoadData());
	}
	
	public int GetPrice(string hatId, int defaultPrice){
		// Keys carry the "_price" suffix: GetPrice("xray", 100) returns the downloaded xray_price,
		// or 100 if none was stored.
		if(_hatPrices.ContainsKey(hatId + "_price"))
			return _hatPrices[hatId + "_price"];
		return defaultPrice;
	}
	
	private IEnumerator LoadData(){
		WWW hatData = new WWW("http://www.game-studio.example/appdata/runner/hats.xml");
		// Yielding the WWW resumes the coroutine once the request finishes, whether it succeeded
		// or not.
		yield return hatData;
		
		if(hatData.error == null){
			ParseData(hatData.text);
		}else{
			// On error nothing is stored or dispatched, so prices stay at the callers' defaults.
			Debug.Log("Online Hat Data Download Error: " + hatData.error);
		}
	}
	
	private void ParseData(string data){
		// ReadToFollowing only moves forward, so the XML must list the elements in this order; a
		// missing one leaves the reader at the end, the next read throws, and neither the save nor
		// the event happens.
		using(XmlReader reader = XmlReader.Create(new StringReader(data))){
			reader.ReadToFollowing("deathcap_price");
			_hatPrices.Add("deathcap_price", reader.ReadElementContentAsInt());
			reader.ReadToFollowing("bulletproof_price");
			_hatPrices.Add("bulletproof_price", reader.ReadElementContentAsInt());
			reader.ReadToFollowing("fedora_price");
			_hatPrices.Add("fedora_price", reader.ReadElementContentAsInt());
			reader.ReadToFollowing("safety_price");
			_hatPrices.Add("safety_price", reader.ReadElementContentAsInt());
			reader.ReadToFollowing("xray_price");
			_hatPrices.Add("xray_price", reader.ReadElementContentAsInt());
			reader.ReadToFollowing("viking_price");
			_hatPrices.Add("viking_price", reader.ReadElementContentAsInt());
			reader.ReadToFollowing("tophat_price");
			_hatPrices.Add("tophat_price", reader.ReadElementContentAsInt());
			reader.ReadToFollowing("irish_price");
			_hatPrices.Add("irish_price", reader.ReadElementContentAsInt());
			reader.ReadToFollowing("crown_price");
			_hatPrices.Add("crown_price", reader.ReadElementContentAsInt());
			reader.ReadToFollowing("poker_price");
			_hatPrices.Add("poker_price", reader.ReadElementContentAsInt());
		}
		
		// Copies each downloaded price into Data under the same key.
		Data.AddSaveData("deathcap_price", _hatPrices["deathcap_price"]);
		Data.AddSaveData("bulletproof_price", _hatPrices["bulletproof_price"]);
		Data.AddSaveData("fedora_price", _hatPrices["fedora_price"]);
		Data.AddSaveData("safety_price", _hatPrices["safety_price"]);
		Data.AddSaveData("xray_price", _hatPrices["xray_price"]);
		Data.AddSaveData("viking_price", _hatPrices["viking_price"]);
		Data.AddSaveData("tophat_price", _hatPrices["tophat_price"]);
		Data.AddSaveData("irish_price", _hatPrices["irish_price"]);
		Data.AddSaveData("crown_price", _hatPrices["crown_price"]);
		Data.AddSaveData("poker_price", _hatPrices["poker_price"]);
		
		EventManager.DispatchEvent(EVENT.DATA_DOWNLOADED);
	}
}
