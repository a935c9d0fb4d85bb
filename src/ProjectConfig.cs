/*
 * Holds a project's build, store and service settings on a Unity component and moves them to and
 * from JSON with the Boomlagoon parser. Each class has a static Deserialize that parses text and
 * hands the object to DeserializeJson, and a Serialize that turns SerializeJson's object into
 * text; ProjectConfig's reader fills an existing instance instead of creating one. The pair
 * classes let lists edited in the Inspector stand in for dictionaries, which Prepare later builds
 * into lookup tables along with the flag set and partner set. Prepare must run before HasFlag,
 * GetLevelCount or UpdateLevelCount, since those read the tables it builds, and Reset forces a
 * rebuild.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Linq;
using System;

/// <summary>
/// Enum values in this file are written to JSON by name through ToString and read back with
/// Enum.Parse, so renaming a member breaks existing config text while renumbering does not;
/// Enum.Parse as called here is case-sensitive.
/// </summary>
public enum Language
{
	None = 0,
	English = 1,
	Russian = 2, 
	Ukrainian = 3,
	Hindi = 4,
	Chinese = 5
};

/// <summary>
/// Kept as a list for the Inspector and JSON, then copied into a set by Prepare so HasFlag is a set
/// lookup; None is what an unreadable list entry becomes when read from JSON.
/// </summary>
public enum Flag
{	None = 0,
	Fake_Money = 1,	
	Use_Server = 2,
	Learning = 3,
	Testing = 4,
	RubiesBigInBank = 5,
	Use_Google_Analytics = 6,
	Back_Friends_Button_Globe = 7
};

/// <summary>
/// Prepare adds Facebook, GooglePlus and Kakao to the supported set from the current partner
/// config's login switches, on top of those listed in supportedPartners.
/// </summary>
public enum PartnerKind
{
	None = 0, 
	Dalderio = 1,
	Facebook = 2,
	GooglePlus = 3,
	Kakao = 4
};

public enum BuildTargetGroupDaldeRio
{
	Unknown = 0,
	Win7 = 1, Win8_1 = 2, Win10 = 3
}

public enum Quality
{
	None = 0,
	Trash_Android = 1, 
	Fastest = 2,
	LegacyMobile = 3,
	Mid_Android = 4,
	High_Android = 5, 
	Fantastic = 6, 
};

/// <summary>
/// Written as one nested JSON object under the admobMediation key of ProjectConfig; each field is
/// written only when non-null, while reading assigns every key through GetString.
/// </summary>
[System.Serializable]
public class AdMobMediation
{
	public string ChartboostAppId;
	public string ChartboostSecret;

	// Used for AdColony.
	public string AdColonyAppId;
	public string AdColonyZoneId;

	// Used for Vungle.
	public string VungleAppId;

	// Used for Unity Ads.
	public string UnityZoneId;

	// Used for Facebook Audience.
	public string FacebookAudiencePlacementId;

	// From https://stackoverflow.com/questions/31728129/serialize-and-deserialize-an-entire-object/31728721#31728721 :
	static public AdMobMediation Deserialize (string s) {
		// If Parse yields null, DeserializeJson returns null rather than throwing.
		Boomlagoon.JSON.JsonObject jsonObject = Boomlagoon.JSON.JsonObject.Parse(s);
		return DeserializeJson (jsonObject);
	}

	static public AdMobMediation DeserializeJson (Boomlagoon.JSON.JsonObject source) {
		if (source == null) {
			return null;
		}
		// The braced blocks after the constructor only scope each assignment; they have no runtime
		// effect.
		var result = new AdMobMediation ();{
			result.ChartboostAppId = source.GetString ("ChartboostAppId");
		}{
			result.ChartboostSecret = source.GetString ("ChartboostSecret");
		}{
			result.AdColonyAppId = source.GetString ("AdColonyAppId");
		}{
			result.AdColonyZoneId = source.GetString ("AdColonyZoneId");
		}{
			result.VungleAppId = source.GetString ("VungleAppId");
		}{
			result.UnityZoneId = source.GetString ("UnityZoneId");
		}{
			result.FacebookAudiencePlacementId = source.GetString ("FacebookAudiencePlacementId");
		}
		return result;
	}

	public string Serialize () {
		return this.SerializeJson ().ToString ();
	}

	/// <summary>
	/// Null fields are left out rather than written as JSON null, so the output only has keys for
	/// ids that were set.
	/// </summary>
	public Boomlagoon.JSON.JsonObject SerializeJson () {
		var result = new Boomlagoon.JSON.JsonObject();
		if (ChartboostAppId != null) {
			result.Add ("ChartboostAppId", ChartboostAppId);
		}
		if (ChartboostSecret != null) {
			result.Add ("ChartboostSecret", ChartboostSecret);
		}
		if (AdColonyAppId != null) {
			result.Add ("AdColonyAppId", AdColonyAppId);
		}
		if (AdColonyZoneId != null) {
			result.Add ("AdColonyZoneId", AdColonyZoneId);
		}
		if (VungleAppId != null) {
			result.Add ("VungleAppId", VungleAppId);
		}
		if (UnityZoneId != null) {
			result.Add ("UnityZoneId", UnityZoneId);
		}
		if (FacebookAudiencePlacementId != null) {
			result.Add ("FacebookAudiencePlacementId", FacebookAudiencePlacementId);
		}
		return result;
	}
}

// For filling Dictionary<string,string> etc. from the Inspector window.
[System.Serializable]
public class StringToStringPair {
	/// <summary>
	/// Prepare uses key as a dictionary key, so keys within one list must be distinct.
	/// </summary>
	public string key;
	public string value;
	// From https://stackoverflow.com/questions/31728129/serialize-and-deserialize-an-entire-object/31728721#31728721 :
	static public StringToStringPair Deserialize (string s) {
		Boomlagoon.JSON.JsonObject jsonObject = Boomlagoon.JSON.JsonObject.Parse(s);
		return DeserializeJson (jsonObject);
	}

	static public StringToStringPair DeserializeJson (Boomlagoon.JSON.JsonObject source) {
		if (source == null) {
			return null;
		}
		var result = new StringToStringPair ();{
			result.key = source.GetString ("key");
		}{
			result.value = source.GetString ("value");
		}
		return result;
	}

	public string Serialize () {
		return this.SerializeJson ().ToString ();
	}

	public Boomlagoon.JSON.JsonObject SerializeJson () {
		var result = new Boomlagoon.JSON.JsonObject();
		if (key != null) {
			result.Add ("key", key);
		}
		if (value != null) {
			result.Add ("value", value);
		}
		return result;
	}
}

// For filling Dictionary<Campaign,int> etc. from the Inspector window.
[System.Serializable]
public class CampaignToIntPair {
	public Campaign key;
	public int value;
	// From https://stackoverflow.com/questions/31728129/serialize-and-deserialize-an-entire-object/31728721#31728721 :
	static public CampaignToIntPair Deserialize (string s) {
		Boomlagoon.JSON.JsonObject jsonObject = Boomlagoon.JSON.JsonObject.Parse(s);
		return DeserializeJson (jsonObject);
	}

	static public CampaignToIntPair DeserializeJson (Boomlagoon.JSON.JsonObject source) {
		if (source == null) {
			return null;
		}
		// The key starts at Campaign.None and keeps it when the text is empty or fails to parse;
		// the failure is logged, not thrown, so one bad entry does not stop the rest of the config
		// from being read.
		var result = new CampaignToIntPair ();{
			result.key = Campaign.None;
			try {
				string enumString = Utils.DecodeEncodedNonAsciiCharacters (source.GetString("key"));
				if (enumString != string.Empty) {
					result.key = (Campaign)Enum.Parse (typeof(Campaign), enumString);
				}
			} catch (Exception e) {
				Debug.LogError ("Enum parse error " + e);
			}
		}{
			// Read as a long and narrowed to int; in C#'s default unchecked context an
			// out-of-range value wraps instead of throwing.
			result.value = (int)source.GetLong("value");
		}
		return result;
	}

	public string Serialize () {
		return this.SerializeJson ().ToString ();
	}

	public Boomlagoon.JSON.JsonObject SerializeJson () {
		var result = new Boomlagoon.JSON.JsonObject();{
			// The key is always written, even Campaign.None, after EncodeNonAsciiCharacters, which
			// the reader mirrors with DecodeEncodedNonAsciiCharacters.
			result.Add ("key", Utils.EncodeNonAsciiCharacters(key.ToString()));
		}{
			// A zero count is left out, so entries with value 0 have no value key in the output.
			if (value != 0) {
				result.Add ("value", value);
			}
		}
		return result;
	}
}

/// <summary>
/// A MonoBehaviour, so it cannot be built with new; that is why DeserializeJson takes the instance
/// to fill as a parameter.
/// </summary>
public class ProjectConfig : MonoBehaviour
{
	/// <summary>
	/// Hidden in the Inspector but, as a public field, still serialized by Unity; every JSON read
	/// overwrites it.
	/// </summary>
	[HideInInspector]
	public Quality MaxQuality = Quality.Fantastic; 

	/// <summary>
	/// Neither Serialize nor DeserializeJson touches this reference; it comes only from the
	/// Inspector.
	/// </summary>
	public AllLevels allLevelsPrefab;
	public string levelsUpdateUrl;
	public string loadBalancerUrl;
	public string lobbyServerAddress;

	/// <summary>
	/// Forms the last part of FullVersion; a zero value is left out of the JSON.
	/// </summary>
	public int LastBuildVersion;

	[HideInInspector]
	public string LastBuildMachine;

	[HideInInspector]
	public string LastBuildUser;

	[HideInInspector]
	public string BuildDate;

	public string Version;

	public Language defaultLanguage = Language.English;

	/// <summary>
	/// Edits after Prepare are not seen by HasFlag until Reset rebuilds flagsSet.
	/// </summary>
	public List<Flag> flags = new List<Flag> ();
	public List<Language> Languages;

	public List<Language> AudioLanguages;

	[HideInInspector]
	public BuildTargetGroupDaldeRio TargetPlatform;

	public string codename;

	public string bundleID;
	public string gameId;
	public string gameGroup;
	public string iOSAppID;
	public string gamePrefabsPath;
	public string adUnitId;
	public string houseAdId;
	public string appsFlyerKey;
	public string contentUrl;
	public string logsUrl;
	public string googleAnalyticsKey;
	public string googleAnalyticsAppName;
	public int rubiesPerGameBonus;

	public string skin;
	
	/// <summary>
	/// Null means Prepare has not run; Prepare uses it as its run-once marker and Reset clears it.
	/// </summary>
	HashSet<Flag> flagsSet;

	public PartnerKind partner;
	public string gcmSenderId;
	public string googleAppId;
	public string toastAppkey;
	public string unityVideoAdsGameId;
	// Example:
	// {
	//         "ChartboostAppId": "<chartboost-app-id>",
	//         "ChartboostSecret": "<chartboost-secret>",
	//         "AdColonyAppId": "<adcolony-app-id>",
	//         "AdColonyZoneId": "<adcolony-zone-id>",
	//         "VungleAppId": "<vungle-app-id>",
	//         "UnityZoneId": "rewardedVideo",
	//         "FacebookAudiencePlacementId": "<facebook-placement-id>"
	// }
	public AdMobMediation admobMediation;
	public string adjustToken;
	public string debugFacebookId;

	public List<StringToStringPair> leaderboardsGooglePlay = new List<StringToStringPair>();
	/// <summary>
	/// Built by Prepare from leaderboardsGooglePlay and null until then.
	/// </summary>
	internal Dictionary<string,string> leaderboardsGooglePlayDict;

	public List<CampaignToIntPair> levelCount = new List<CampaignToIntPair>();
	/// <summary>
	/// Built from levelCount by Prepare and afterwards changed only through UpdateLevelCount; the
	/// levelCount list itself is not updated.
	/// </summary>
	internal Dictionary<Campaign,int> levelCountDict;

	public List<PartnerKind> supportedPartners;
	/// <summary>
	/// Replaced by Prepare with the listed partners plus those the current partner config lets log
	/// in.
	/// </summary>
	internal HashSet<PartnerKind> supportedPartnersSet = new HashSet<PartnerKind>();
	public string bannerUnitId;

	public List<PurchaseItemPricePair> prices;
	/// <summary>
	/// Rebuilt by Prepare only when prices has entries; otherwise it keeps whatever value it had.
	/// </summary>
	internal Dictionary<PurchaseKind,ItemPrice> pricesMap;

	public List<string> scenes = new List<string>();

	[Header("Facebook")]
	public string FBAppID;

	public string FBInviteUrl;

	public string FBInviteImageUrl;

	[Header("Kakao")]
	public string kakaoAppId;
	public string kakaoSecret;

	[Header("Avocado")]
	public string avocadoCpId;
	public string avocadoCpKey;

	[Header("WSA settings")]
	public string WSAName;
	public string WSAPublisher;
	public string WSAPublisherName;

	public string ixtyKey;
	public string ixtySecret;

	// Firebase.
	public string firebaseAPIKey;
	public string firebaseDatabaseURL;

	/// <summary>
	/// Read and written as plain strings; nothing in this class looks entries up.
	/// </summary>
	public List<string> featureList = new List<string>();
	// From https://stackoverflow.com/questions/31728129/serialize-and-deserialize-an-entire-object/31728721#31728721 :
	static public ProjectConfig Deserialize (string s, ProjectConfig result) {
		// Fills the given instance and returns it, or returns null when the parsed object is null;
		// with a non-null object the instance must not be null, since every assignment goes
		// through it.
		Boomlagoon.JSON.JsonObject jsonObject = Boomlagoon.JSON.JsonObject.Parse(s);
		return DeserializeJson (jsonObject, result);
	}

	static public ProjectConfig DeserializeJson (Boomlagoon.JSON.JsonObject source, ProjectConfig result) {
		// A null source returns before any field of result is changed.
		if (source == null) {
			return null;
		}{
			// Plain string and number keys are always assigned from GetString or GetLong, so they
			// overwrite the current values; only list and nested-object keys are skipped when
			// absent, keeping what the instance already held.
			result.levelsUpdateUrl = source.GetString("levelsUpdateUrl");
		}{
			result.loadBalancerUrl = source.GetString("loadBalancerUrl");
		}{
			result.lobbyServerAddress = source.GetString("lobbyServerAddress");
		}{
			// Narrowed from long to int, like the other integer keys.
			result.LastBuildVersion = (int)source.GetLong("LastBuildVersion");
		}{
			result.LastBuildMachine = source.GetString("LastBuildMachine");
		}{
			result.LastBuildUser = source.GetString("LastBuildUser");
		}{
			result.BuildDate = source.GetString("BuildDate");
		}{
			result.Version = source.GetString("Version");
		}
		{
			// Each list block is its own scope so jsonArray can be declared again; a present array
			// replaces the list wholesale rather than merging into it.
			var jsonArray = source.GetArray("Languages");
			if(jsonArray != null) {
				result.Languages = new List<Language>();{
				foreach (Boomlagoon.JSON.JSONValue item in jsonArray) {
					// An entry that is empty or fails to parse becomes Language.None and is still
					// added, so the list matches the JSON array's length. Example:
					// ["English","Klingon"] gives English, None and one logged error.
					Language val = Language.None;
					try {
						string enumString = Utils.DecodeEncodedNonAsciiCharacters (item.Str);
						if (enumString != string.Empty) {
							val = (Language)Enum.Parse (typeof(Language), enumString);
						}
					} catch (Exception e) {
						Debug.LogError ("Enum parse error " + e);
					}
					result.Languages.Add (val);
				}
			}}
		}
		{
			var jsonArray = source.GetArray("AudioLanguages");
			if(jsonArray != null) {
				result.AudioLanguages = new List<Language>();{
				foreach (Boomlagoon.JSON.JSONValue item in jsonArray) {
					Language val = Language.None;
					try {
						string enumString = Utils.DecodeEncodedNonAsciiCharacters (item.Str);
						if (enumString != string.Empty) {
							val = (Language)Enum.Parse (typeof(Language), enumString);
						}
					} catch (Exception e) {
						Debug.LogError ("Enum parse error " + e);
					}
					result.AudioLanguages.Add (val);
				}
			}}
		}{
			// Empty or unparseable text leaves Unknown.
			result.TargetPlatform = BuildTargetGroupDaldeRio.Unknown;
			try {
				string enumString = Utils.DecodeEncodedNonAsciiCharacters (source.GetString("TargetPlatform"));
				if (enumString != string.Empty) {
					result.TargetPlatform = (BuildTargetGroupDaldeRio)Enum.Parse (typeof(BuildTargetGroupDaldeRio), enumString);
				}
			} catch (Exception e) {
				Debug.LogError ("Enum parse error " + e);
			}
		}{
			// Unlike the field initializer, which picks Fantastic, a missing or bad value here
			// drops to LegacyMobile.
			result.MaxQuality = Quality.LegacyMobile;
			try {
				string enumString = Utils.DecodeEncodedNonAsciiCharacters (source.GetString("MaxQuality"));
				if (enumString != string.Empty) {
					result.MaxQuality = (Quality)Enum.Parse (typeof(Quality), enumString);
				}
			} catch (Exception e) {
				Debug.LogError ("Enum parse error " + e);
			}
		}{
			result.codename = source.GetString("codename");
		}{
			result.bundleID = source.GetString("bundleID");
		}{
			result.gameId = source.GetString("gameId");
		}{
			result.gameGroup = source.GetString("gameGroup");
		}{
			result.iOSAppID = source.GetString("iOSAppID");
		}{
			result.gamePrefabsPath = source.GetString("gamePrefabsPath");
		}{
			result.adUnitId = source.GetString("adUnitId");
		}{
			result.houseAdId = source.GetString("houseAdId");
		}{
			result.appsFlyerKey = source.GetString("appsFlyerKey");
		}{
			result.contentUrl = source.GetString("contentUrl");
		}{
			result.logsUrl = source.GetString("logsUrl");
		}{
			result.googleAnalyticsKey = source.GetString("googleAnalyticsKey");
		}{
			result.googleAnalyticsAppName = source.GetString("googleAnalyticsAppName");
		}{
			result.rubiesPerGameBonus = (int)source.GetLong("rubiesPerGameBonus");
		}{
			result.skin = source.GetString("skin");
		}{
			// Falls back to None, not to the English initializer, when the key is empty or
			// unparseable.
			result.defaultLanguage = Language.None;
			try {
				string enumString = Utils.DecodeEncodedNonAsciiCharacters (source.GetString("defaultLanguage"));
				if (enumString != string.Empty) {
					result.defaultLanguage = (Language)Enum.Parse (typeof(Language), enumString);
				}
			} catch (Exception e) {
				Debug.LogError ("Enum parse error " + e);
			}
		}
		{
			var jsonArray = source.GetArray("flags");
			if(jsonArray != null) {
				// Replacing flags here does not touch flagsSet; call Reset so HasFlag sees the new
				// list.
				result.flags = new List<Flag>();{
				foreach (Boomlagoon.JSON.JSONValue item in jsonArray) {
					Flag val = Flag.None;
					try {
						string enumString = Utils.DecodeEncodedNonAsciiCharacters (item.Str);
						if (enumString != string.Empty) {
							val = (Flag)Enum.Parse (typeof(Flag), enumString);
						}
					} catch (Exception e) {
						Debug.LogError ("Enum parse error " + e);
					}
					result.flags.Add (val);
				}
			}}
		}{
			result.partner = PartnerKind.None;
			try {
				string enumString = Utils.DecodeEncodedNonAsciiCharacters (source.GetString("partner"));
				if (enumString != string.Empty) {
					result.partner = (PartnerKind)Enum.Parse (typeof(PartnerKind), enumString);
				}
			} catch (Exception e) {
				Debug.LogError ("Enum parse error " + e);
			}
		}{
			result.gcmSenderId = source.GetString("gcmSenderId");
		}{
			result.googleAppId = source.GetString("googleAppId");
		}{
			result.toastAppkey = source.GetString("toastAppkey");
		}{
			result.unityVideoAdsGameId = source.GetString("unityVideoAdsGameId");
		}{
			// Replaced only when the nested object is present; an absent key keeps the current
			// admobMediation.
			var jsonObject = source.GetObject ("admobMediation");
			if (jsonObject != null) {
				result.admobMediation = AdMobMediation.DeserializeJson (jsonObject);
			}
		}{
			result.adjustToken = source.GetString("adjustToken");
		}{
			result.debugFacebookId = source.GetString("debugFacebookId");
		}
		{
			var jsonArray = source.GetArray("leaderboardsGooglePlay");
			if(jsonArray != null) {
				result.leaderboardsGooglePlay = new List<StringToStringPair>();{
				foreach (Boomlagoon.JSON.JSONValue item in jsonArray) {
					// A null item.Obj gives a null entry, since DeserializeJson returns null for a
					// null source; such entries stay in the list.
					StringToStringPair val = StringToStringPair.DeserializeJson(item.Obj);
					result.leaderboardsGooglePlay.Add (val);
				}
			}}
		}
		{
			var jsonArray = source.GetArray("levelCount");
			if(jsonArray != null) {
				result.levelCount = new List<CampaignToIntPair>();{
				foreach (Boomlagoon.JSON.JSONValue item in jsonArray) {
					// Same rule as the leaderboards: each entry goes through
					// CampaignToIntPair.DeserializeJson, and a null object gives a null entry.
					CampaignToIntPair val = CampaignToIntPair.DeserializeJson(item.Obj);
					result.levelCount.Add (val);
				}
			}}
		}
		{
			var jsonArray = source.GetArray("supportedPartners");
			if(jsonArray != null) {
				result.supportedPartners = new List<PartnerKind>();{
				foreach (Boomlagoon.JSON.JSONValue item in jsonArray) {
					PartnerKind val = PartnerKind.None;
					try {
						string enumString = Utils.DecodeEncodedNonAsciiCharacters (item.Str);
						if (enumString != string.Empty) {
							val = (PartnerKind)Enum.Parse (typeof(PartnerKind), enumString);
						}
					} catch (Exception e) {
						Debug.LogError ("Enum parse error " + e);
					}
					result.supportedPartners.Add (val);
				}
			}}
		}{
			result.bannerUnitId = source.GetString("bannerUnitId");
		}
		{
			var jsonArray = source.GetArray("prices");
			if(jsonArray != null) {
				result.prices = new List<PurchaseItemPricePair>();{
				foreach (Boomlagoon.JSON.JSONValue item in jsonArray) {
					PurchaseItemPricePair val = PurchaseItemPricePair.DeserializeJson(item.Obj);
					result.prices.Add (val);
				}
			}}
		}{
			result.FBAppID = source.GetString("FBAppID");
		}{
			result.FBInviteUrl = source.GetString("FBInviteUrl");
		}{
			result.FBInviteImageUrl = source.GetString("FBInviteImageUrl");
		}{
			result.kakaoAppId = source.GetString("kakaoAppId");
		}{
			result.kakaoSecret = source.GetString("kakaoSecret");
		}{
			result.avocadoCpId = source.GetString("avocadoCpId");
		}{
			result.avocadoCpKey = source.GetString("avocadoCpKey");
		}{
			result.WSAName = source.GetString("WSAName");
		}{
			result.WSAPublisher = source.GetString("WSAPublisher");
		}{
			result.WSAPublisherName = source.GetString("WSAPublisherName");
		}{
			result.ixtyKey = source.GetString("ixtyKey");
		}{
			result.ixtySecret = source.GetString("ixtySecret");
		}{
			result.firebaseAPIKey = source.GetString("firebaseAPIKey");
		}{
			result.firebaseDatabaseURL = source.GetString("firebaseDatabaseURL");
		}
		{
			var jsonArray = source.GetArray("scenes");
			if(jsonArray != null) {
				result.scenes = new List<string>();{
				foreach (Boomlagoon.JSON.JSONValue item in jsonArray) {
					// item.Str is taken as is; unlike enum values, these strings are not passed
					// through DecodeEncodedNonAsciiCharacters.
					string val = item.Str;
					result.scenes.Add (val);
				}
			}}
		}
		{
			var jsonArray = source.GetArray("featureList");
			if(jsonArray != null) {
				result.featureList = new List<string>();{
				foreach (Boomlagoon.JSON.JSONValue item in jsonArray) {
					string val = item.Str;
					result.featureList.Add (val);
				}
			}}
		}
		return result;
	}

	public string Serialize () {
		return this.SerializeJson ().ToString ();
	}

	public Boomlagoon.JSON.JsonObject SerializeJson () {
		var result = new Boomlagoon.JSON.JsonObject();{
			// A type tag is written first; DeserializeJson never reads it.
			result.Add ("_t", "ProjectConfig");
		}
		{
			// Strings are omitted when null and integers when zero, so those keys are absent from
			// the output rather than null or 0.
			if (levelsUpdateUrl != null) {
				result.Add ("levelsUpdateUrl", levelsUpdateUrl);
			}
		}
		{
			if (loadBalancerUrl != null) {
				result.Add ("loadBalancerUrl", loadBalancerUrl);
			}
		}
		{
			if (lobbyServerAddress != null) {
				result.Add ("lobbyServerAddress", lobbyServerAddress);
			}
		}
		{
			if (LastBuildVersion != 0) {
				result.Add ("LastBuildVersion", LastBuildVersion);
			}
		}
		{
			if (LastBuildMachine != null) {
				result.Add ("LastBuildMachine", LastBuildMachine);
			}
		}
		{
			if (LastBuildUser != null) {
				result.Add ("LastBuildUser", LastBuildUser);
			}
		}
		{
			if (BuildDate != null) {
				result.Add ("BuildDate", BuildDate);
			}
		}
		{
			if (Version != null) {
				result.Add ("Version", Version);
			}
		}
		{
			// List items are written with plain ToString, while the single enum fields below also
			// pass through EncodeNonAsciiCharacters; the reader decodes both the same way.
			if (Languages != null) {
				var jsonArray = new Boomlagoon.JSON.JSONArray ();
				foreach (Language item in Languages) {
					jsonArray.Add (item.ToString());
				}
				result.Add ("Languages", jsonArray);
			}
		}
		{
			if (AudioLanguages != null) {
				var jsonArray = new Boomlagoon.JSON.JSONArray ();
				foreach (Language item in AudioLanguages) {
					jsonArray.Add (item.ToString());
				}
				result.Add ("AudioLanguages", jsonArray);
			}
		}{
			// Enum fields are always written, even at their zero value, so reading the output back
			// restores them instead of using the reader's fallbacks.
			result.Add ("TargetPlatform", Utils.EncodeNonAsciiCharacters(TargetPlatform.ToString()));
		}{
			result.Add ("MaxQuality", Utils.EncodeNonAsciiCharacters(MaxQuality.ToString()));
		}{
			if (codename != null) {
				result.Add ("codename", codename);
			}
		}{
			if (bundleID != null) {
				result.Add ("bundleID", bundleID);
			}
		}{
			if (gameId != null) {
				result.Add ("gameId", gameId);
			}
		}{
			if (gameGroup != null) {
				result.Add ("gameGroup", gameGroup);
			}
		}{
			if (iOSAppID != null) {
				result.Add ("iOSAppID", iOSAppID);
			}
		}{
			if (gamePrefabsPath != null) {
				result.Add ("gamePrefabsPath", gamePrefabsPath);
			}
		}{
			if (adUnitId != null) {
				result.Add ("adUnitId", adUnitId);
			}
		}{
			if (houseAdId != null) {
				result.Add ("houseAdId", houseAdId);
			}
		}{
			if (appsFlyerKey != null) {
				result.Add ("appsFlyerKey", appsFlyerKey);
			}
		}{
			if (contentUrl != null) {
				result.Add ("contentUrl", contentUrl);
			}
		}{
			if (logsUrl != null) {
				result.Add ("logsUrl", logsUrl);
			}
		}{
			if (googleAnalyticsKey != null) {
				result.Add ("googleAnalyticsKey", googleAnalyticsKey);
			}
		}{
			if (googleAnalyticsAppName != null) {
				result.Add ("googleAnalyticsAppName", googleAnalyticsAppName);
			}
		}{
			if (rubiesPerGameBonus != 0) {
				result.Add ("rubiesPerGameBonus", rubiesPerGameBonus);
			}
		}{
			if (skin != null) {
				result.Add ("skin", skin);
			}
		}{
			result.Add ("defaultLanguage", Utils.EncodeNonAsciiCharacters(defaultLanguage.ToString()));
		}
		{
			if (flags != null) {
				var jsonArray = new Boomlagoon.JSON.JSONArray ();
				foreach (Flag item in flags) {
					jsonArray.Add (item.ToString());
				}
				result.Add ("flags", jsonArray);
			}
		}{
			result.Add ("partner", Utils.EncodeNonAsciiCharacters(partner.ToString()));
		}{
			if (gcmSenderId != null) {
				result.Add ("gcmSenderId", gcmSenderId);
			}
		}{
			if (googleAppId != null) {
				result.Add ("googleAppId", googleAppId);
			}
		}{
			if (toastAppkey != null) {
				result.Add ("toastAppkey", toastAppkey);
			}
		}{
			if (unityVideoAdsGameId != null) {
				result.Add ("unityVideoAdsGameId", unityVideoAdsGameId);
			}
		}{
			if (admobMediation != null) {
				result.Add ("admobMediation", admobMediation.SerializeJson());
			}
		}{
			if (adjustToken != null) {
				result.Add ("adjustToken", adjustToken);
			}
		}{
			if (debugFacebookId != null) {
				result.Add ("debugFacebookId", debugFacebookId);
			}
		}
		{
			if (leaderboardsGooglePlay != null) {
				var jsonArray = new Boomlagoon.JSON.JSONArray ();
				foreach (StringToStringPair item in leaderboardsGooglePlay) {
					if (item != null) {
						jsonArray.Add (item.SerializeJson ());
					} else {
						// A null entry is kept as a JSON null so array positions line up with the
						// list.
						jsonArray.Add (new Boomlagoon.JSON.JSONValue ((Boomlagoon.JSON.JsonObject)null));
					}

				}
				result.Add ("leaderboardsGooglePlay", jsonArray);
			}
		}
		{
			if (levelCount != null) {
				var jsonArray = new Boomlagoon.JSON.JSONArray ();
				foreach (CampaignToIntPair item in levelCount) {
					if (item != null) {
						jsonArray.Add (item.SerializeJson ());
					} else {
						jsonArray.Add (new Boomlagoon.JSON.JSONValue ((Boomlagoon.JSON.JsonObject)null));
					}

				}
				result.Add ("levelCount", jsonArray);
			}
		}
		{
			if (supportedPartners != null) {
				var jsonArray = new Boomlagoon.JSON.JSONArray ();
				foreach (PartnerKind item in supportedPartners) {
					jsonArray.Add (item.ToString());
				}
				result.Add ("supportedPartners", jsonArray);
			}
		}{
			if (bannerUnitId != null) {
				result.Add ("bannerUnitId", bannerUnitId);
			}
		}
		{
			if (prices != null) {
				var jsonArray = new Boomlagoon.JSON.JSONArray ();
				foreach (PurchaseItemPricePair item in prices) {
					if (item != null) {
						jsonArray.Add (item.SerializeJson ());
					} else {
						jsonArray.Add (new Boomlagoon.JSON.JSONValue ((Boomlagoon.JSON.JsonObject)null));
					}

				}
				result.Add ("prices", jsonArray);
			}
		}{
			if (FBAppID != null) {
				result.Add ("FBAppID", FBAppID);
			}
		}{
			if (FBInviteUrl != null) {
				result.Add ("FBInviteUrl", FBInviteUrl);
			}
		}{
			if (FBInviteImageUrl != null) {
				result.Add ("FBInviteImageUrl", FBInviteImageUrl);
			}
		}{
			if (kakaoAppId != null) {
				result.Add ("kakaoAppId", kakaoAppId);
			}
		}{
			if (kakaoSecret != null) {
				result.Add ("kakaoSecret", kakaoSecret);
			}
		}{
			if (avocadoCpId != null) {
				result.Add ("avocadoCpId", avocadoCpId);
			}
		}{
			if (avocadoCpKey != null) {
				result.Add ("avocadoCpKey", avocadoCpKey);
			}
		}{
			if (WSAName != null) {
				result.Add ("WSAName", WSAName);
			}
		}{
			if (WSAPublisher != null) {
				result.Add ("WSAPublisher", WSAPublisher);
			}
		}{
			if (WSAPublisherName != null) {
				result.Add ("WSAPublisherName", WSAPublisherName);
			}
		}{
			if (ixtyKey != null) {
				result.Add ("ixtyKey", ixtyKey);
			}
		}{
			if (ixtySecret != null) {
				result.Add ("ixtySecret", ixtySecret);
			}
		}{
			if (firebaseAPIKey != null) {
				result.Add ("firebaseAPIKey", firebaseAPIKey);
			}
		}{
			if (firebaseDatabaseURL != null) {
				result.Add ("firebaseDatabaseURL", firebaseDatabaseURL);
			}
		}
		{
			if (scenes != null) {
				var jsonArray = new Boomlagoon.JSON.JSONArray ();
				foreach (string item in scenes) {
					jsonArray.Add (item.ToString());
				}
				result.Add ("scenes", jsonArray);
			}
		}
		{
			if (featureList != null) {
				var jsonArray = new Boomlagoon.JSON.JSONArray ();
				foreach (string item in featureList) {
					jsonArray.Add (item.ToString());
				}
				result.Add ("featureList", jsonArray);
			}
		}
		return result;
	}

	public string FullVersion {
		get {
			// Example: Version "1.4" and LastBuildVersion 27 give "1.4.27"; a null Version formats
			// as empty, giving ".27".
			return string.Format ("{0}.{1}", Version, LastBuildVersion);
		}
	}

	public void Reset ()
	{
		// Clearing flagsSet defeats Prepare's early return, so every table is rebuilt from the
		// current lists and pushed again to the partner config and campaigns.
		flagsSet = null;
		Prepare ();
	}

	public void Prepare ()
	{
		// Run-once guard: a second call does nothing, including the SetDeviceID call below, until
		// Reset clears flagsSet.
		if (flagsSet != null) {
			return;
		}

		CommonScript.SetDeviceID();

		// Duplicates in flags collapse in the set; a null flags list gives an empty set, so
		// HasFlag then returns false for every flag.
		flagsSet = new HashSet<Flag> ();
		if (flags != null) {
			foreach (Flag item in flags) {
				flagsSet.Add (item);
			}
		}

		// Dictionary.Add throws on a repeated key, so each leaderboardsGooglePlay key must be
		// unique.
		leaderboardsGooglePlayDict = new Dictionary<string, string> ();
		foreach (StringToStringPair item in leaderboardsGooglePlay) {
			leaderboardsGooglePlayDict.Add (item.key, item.value);
		}

		// Same uniqueness rule: two entries for one campaign throw. Example: entries (A,10) and
		// (B,4) give a two-key table.
		levelCountDict = new Dictionary<Campaign, int> ();
		foreach (CampaignToIntPair item in levelCount) {
			levelCountDict.Add (item.key, item.value);
		}

		// The list is used without a null check, and it is left null when the field is neither
		// set in the Inspector nor loaded from JSON.
		supportedPartnersSet = new HashSet<PartnerKind> ();
		supportedPartners.ForEach (delegate(PartnerKind kind) {
			supportedPartnersSet.Add (kind);
		});

		// Partners enabled in the current partner config are added on top of the listed ones;
		// being a set, a partner both listed and enabled appears once.
		if (The.partnerSetup.currentPartnerConfig.canLoginWithFb) {
			supportedPartnersSet.Add (PartnerKind.Facebook);
		}
		if (The.partnerSetup.currentPartnerConfig.canLoginWithGoogle) {
			supportedPartnersSet.Add (PartnerKind.GooglePlus);
		}
		if (The.partnerSetup.currentPartnerConfig.canLoginWithKakao) {
			supportedPartnersSet.Add (PartnerKind.Kakao);
		}

		// With a null or empty prices list, pricesMap is not rebuilt and the partner config prices
		// are left as they were.
		if (prices != null && prices.Count > 0) {
			// fill items
			pricesMap = new Dictionary<PurchaseKind, ItemPrice> ();
			foreach (PurchaseItemPricePair item in prices) {
				pricesMap.Add (item.purchaseKind, item.value);
				// The indexer overwrites an existing purchase kind, while pricesMap.Add on the
				// line above throws on a repeat before this line is reached.
				The.partnerSetup.currentPartnerConfig.prices [item.purchaseKind] = item.value;
			}
		}
		
		// Every configured count is pushed to The.campaigns from the list rather than from
		// levelCountDict, so later UpdateLevelCount changes are not part of this push.
		foreach (CampaignToIntPair level in levelCount) {
			The.campaigns.SetLevelCount (level.key, level.value);
		}
	}

	public bool HasFlag (Flag flag)
	{
		// flagsSet is null before Prepare, so calling this earlier throws NullReferenceException.
		return flagsSet.Contains (flag);
	}

	public int GetLevelCount (Campaign campaign)
	{
		// Unknown campaigns give 0 rather than throwing; levelCountDict must already be built by
		// Prepare.
		int res;
		if (levelCountDict.TryGetValue (campaign, out res)) {
			return res;
		}
		return 0;
	}

	public void UpdateLevelCount (Campaign campaign, int index)
	{
		// Only ever raises a stored count. Example: stored 5 with index 3 leaves 5; index 8 stores
		// 8; a campaign with no entry stores index as is. Only levelCountDict changes, not
		// levelCount or The.campaigns.
		int existing;
		if (levelCountDict.TryGetValue (campaign, out existing)) {
			if (existing < index) {
				levelCountDict [campaign] = index;
			}
		} else {
			levelCountDict.Add (campaign, index);
		}
	}
}
