/*
 * Keeps resource counts and enchants in memory, answers balance checks and updates, and converts
 * the whole state to and from JSON. Resources maps each WealthType to a pint; enchants is a set of
 * names that OnDeserialized turns into indefinite enchantsDict entries and then empties. Reading
 * and writing wrap every member, and every dictionary entry inside it, in a matching
 * PintHelper.PushMemberName/PopMemberName pair.
 */
using Boomlagoon.JSON;
using System;
using System.Collections.Generic;
using System.Globalization;
using UnityEngine;

/// <summary>
/// MonoBehaviour for serializers to wrap up wealth hash data.
/// </summary>
public class ServerSynchronizedWealth : RequestDecoder<ServerSynchronizedWealth>, PlayerWealth
{
	/// <summary>
	/// A type with no entry here reads as 0 through Get and fails both Fits and Consume.
	/// </summary>
	public Dictionary<WealthType, pint> Resources;

	public HashSet<WealthType> enchants = new HashSet<WealthType>();

	public Dictionary<WealthType, WealthEnchant> enchantsDict = new Dictionary<WealthType, WealthEnchant>();

	public DateTime lastHeartIncrease;

	public ServerSynchronizedWealth()
	{
		// Starts with RUBIES and LIVES taken from The.rubySetup. DeserializeJson replaces the
		// whole dictionary when a Resources object is present, so these defaults survive only when
		// it is absent.
		this.Resources = new Dictionary<WealthType, pint>();
		this.Resources[WealthType.RUBIES] = The.rubySetup.StartingRubies();
		this.Resources[WealthType.LIVES] = The.rubySetup.MaxLives;
		this.lastHeartIncrease = DateTime.UtcNow;
	}

	public static ServerSynchronizedWealth Deserialize(string s)
	{
		return ServerSynchronizedWealth.DeserializeJson(JsonObject.Parse(s));
	}

	public static ServerSynchronizedWealth DeserializeJson(JsonObject source)
	{
		if (source == null)
		{
			return null;
		}
		ServerSynchronizedWealth serverSynchronizedWealth = new ServerSynchronizedWealth();
		PintHelper.PushMemberName("Resources");
		JsonObject resourcesObject = source.GetObject("Resources");
		if (resourcesObject != null)
		{
			serverSynchronizedWealth.Resources = new Dictionary<WealthType, pint>();
			foreach (KeyValuePair<string, JSONValue> entry in resourcesObject)
			{
				// An unknown key is skipped.
				WealthType key = WealthType.RUBIES;
				try
				{
					string text = Utils.DecodeEncodedNonAsciiCharacters(entry.Key);
					// An empty key is not skipped; it keeps the RUBIES default.
					if (text != string.Empty)
					{
						key = (WealthType)Enum.Parse(typeof(WealthType), text);
					}
				}
				catch (Exception ex)
				{
					Debug.LogError("Enum parse error " + ex);
					// The continue runs before the per-key push, so a bad key skips its value
					// without unbalancing the name stack.
					continue;
				}
				PintHelper.PushMemberName(key.ToString());
				pint value = pint.Parse(entry.Value);
				PintHelper.PopMemberName();
				// Dictionary.Add throws if two keys resolve to the same WealthType, for example an
				// empty key and "RUBIES".
				serverSynchronizedWealth.Resources.Add(key, value);
			}
		}
		PintHelper.PopMemberName();
		PintHelper.PushMemberName("enchants");
		JSONArray enchantsArray = source.GetArray("enchants");
		if (enchantsArray != null)
		{
			serverSynchronizedWealth.enchants = new HashSet<WealthType>();
			foreach (JSONValue value in enchantsArray)
			{
				// An empty name is kept as RUBIES, while a name that fails to parse is logged and
				// dropped.
				WealthType item = WealthType.RUBIES;
				try
				{
					string text = Utils.DecodeEncodedNonAsciiCharacters(value.Str);
					if (text != string.Empty)
					{
						item = (WealthType)Enum.Parse(typeof(WealthType), text);
					}
				}
				catch (Exception ex)
				{
					Debug.LogError("Enum parse error " + ex);
					continue;
				}
				serverSynchronizedWealth.enchants.Add(item);
			}
		}
		PintHelper.PopMemberName();
		PintHelper.PushMemberName("enchantsDict");
		JsonObject enchantsDictObject = source.GetObject("enchantsDict");
		if (enchantsDictObject != null)
		{
			serverSynchronizedWealth.enchantsDict = new Dictionary<WealthType, WealthEnchant>();
			foreach (KeyValuePair<string, JSONValue> entry in enchantsDictObject)
			{
				WealthType key = WealthType.RUBIES;
				try
				{
					string text = Utils.DecodeEncodedNonAsciiCharacters(entry.Key);
					if (text != string.Empty)
					{
						key = (WealthType)Enum.Parse(typeof(WealthType), text);
					}
				}
				catch (Exception ex)
				{
					Debug.LogError("Enum parse error " + ex);
					continue;
				}
				PintHelper.PushMemberName(key.ToString());
				// If the value yields a null object, WealthEnchant.DeserializeJson returns null
				// and the key maps to null.
				WealthEnchant value = WealthEnchant.DeserializeJson(entry.Value.Obj);
				PintHelper.PopMemberName();
				serverSynchronizedWealth.enchantsDict.Add(key, value);
			}
		}
		PintHelper.PopMemberName();
		PintHelper.PushMemberName("lastHeartIncrease");
		if (!string.IsNullOrEmpty(source.GetString("lastHeartIncrease")))
		{
			try
			{
				// RoundtripKind keeps the UTC or local kind written by the "o" format in
				// SerializeJson. A malformed date is logged, and the constructor's UtcNow stays.
				serverSynchronizedWealth.lastHeartIncrease = DateTime.Parse(source.GetString("lastHeartIncrease"), null, DateTimeStyles.RoundtripKind);
			}
			catch (FormatException)
			{
				Debug.Log("Wrong date format: " + source.GetString("lastHeartIncrease"));
			}
		}
		PintHelper.PopMemberName();
		PintHelper.PushMemberName("LastHeartIncrease");
		// LastHeartIncrease is a property over the same field, so this later read wins when both
		// keys are present; for example, 10:00 and 11:00 give 11:00.
		if (!string.IsNullOrEmpty(source.GetString("LastHeartIncrease")))
		{
			try
			{
				serverSynchronizedWealth.LastHeartIncrease = DateTime.Parse(source.GetString("LastHeartIncrease"), null, DateTimeStyles.RoundtripKind);
			}
			catch (FormatException)
			{
				Debug.Log("Wrong date format: " + source.GetString("LastHeartIncrease"));
			}
		}
		PintHelper.PopMemberName();
		serverSynchronizedWealth.OnDeserialized();
		return serverSynchronizedWealth;
	}

	public override string Serialize()
	{
		return this.SerializeJson().ToString();
	}

	public JsonObject SerializeJson()
	{
		JsonObject jsonObject = new JsonObject();
		jsonObject.Add("_t", "ServerSynchronizedWealth");
		PintHelper.PushMemberName("Resources");
		if (this.Resources != null)
		{
			JsonObject resourcesObject = new JsonObject();
			foreach (KeyValuePair<WealthType, pint> entry in this.Resources)
			{
				PintHelper.PushMemberName(entry.Key.ToString());
				resourcesObject.Add(entry.Key.ToString(), entry.Value.EncryptForSave());
				PintHelper.PopMemberName();
			}
			jsonObject.Add("Resources", resourcesObject);
		}
		PintHelper.PopMemberName();
		PintHelper.PushMemberName("enchants");
		if (this.enchants != null)
		{
			JSONArray enchantsArray = new JSONArray();
			foreach (WealthType wealthType in this.enchants)
			{
				enchantsArray.Add(wealthType.ToString());
			}
			jsonObject.Add("enchants", enchantsArray);
		}
		PintHelper.PopMemberName();
		PintHelper.PushMemberName("enchantsDict");
		if (this.enchantsDict != null)
		{
			JsonObject enchantsDictObject = new JsonObject();
			foreach (KeyValuePair<WealthType, WealthEnchant> entry in this.enchantsDict)
			{
				PintHelper.PushMemberName(entry.Key.ToString());
				// An entry whose enchant is null is left out, so its key is gone after the next
				// load.
				if (entry.Value != null)
				{
					enchantsDictObject.Add(entry.Key.ToString(), entry.Value.SerializeJson());
				}
				PintHelper.PopMemberName();
			}
			jsonObject.Add("enchantsDict", enchantsDictObject);
		}
		PintHelper.PopMemberName();
		PintHelper.PushMemberName("lastHeartIncrease");
		if (this.lastHeartIncrease != default(DateTime))
		{
			jsonObject.Add("lastHeartIncrease", this.lastHeartIncrease.ToString("o"));
		}
		PintHelper.PopMemberName();
		PintHelper.PushMemberName("LastHeartIncrease");
		if (this.LastHeartIncrease != default(DateTime))
		{
			jsonObject.Add("LastHeartIncrease", this.LastHeartIncrease.ToString("o"));
		}
		PintHelper.PopMemberName();
		return jsonObject;
	}

	public override void OnDeserialized()
	{
		base.OnDeserialized();
		// Each name in enchants becomes an enchantsDict entry with no expiration, which means an
		// indefinite enchant. The set is then cleared, so a later save writes an empty enchants
		// array.
		foreach (WealthType key in this.enchants)
		{
			this.enchantsDict.Add(key, new WealthEnchant());
		}
		this.enchants.Clear();
	}

	public bool Fits(WealthType resourceType, int value)
	{
		// With 10 rubies, Fits(RUBIES, 10) is true and Fits(RUBIES, 11) is false.
		return this.Resources.ContainsKey(resourceType) && this.Resources[resourceType] >= value;
	}

	public bool Consume(WealthType resourceType, int value, TransactionType type)
	{
		// The check comes before any change, so a failed consume leaves the balance untouched.
		if (!this.Resources.ContainsKey(resourceType) || this.Resources[resourceType] < value)
		{
			return false;
		}
		this.Resources[resourceType] = this.Resources[resourceType] - value;
		return true;
	}

	public int Get(WealthType resourceType)
	{
		pint value;
		if (this.Resources.TryGetValue(resourceType, out value))
		{
			return value;
		}
		return 0;
	}

	public void Set(WealthType resourceType, int amount)
	{
		// LIVES is capped at MaxLives, but unlike AddLocally there is no floor at 0.
		if (resourceType == WealthType.LIVES)
		{
			amount = Mathf.Min(The.rubySetup.MaxLives, amount);
		}
		this.Resources[resourceType] = amount;
	}

	public bool HasEnchant(WealthType itemType)
	{
		WealthEnchant wealthEnchant;
		return this.enchantsDict.TryGetValue(itemType, out wealthEnchant) && !wealthEnchant.Expired();
	}

	public DateTime? GetEnchantExpiration(WealthType itemType)
	{
		WealthEnchant wealthEnchant;
		if (this.enchantsDict.TryGetValue(itemType, out wealthEnchant))
		{
			// Null here means either no enchant or an indefinite one; HasEnchant tells the two
			// apart.
			return wealthEnchant.expirationTime;
		}
		return null;
	}

	public void GiveEnchant(WealthType itemType)
	{
		// An existing enchant, timed or not, is left as it is; only a missing one is added as
		// indefinite.
		if (!this.enchantsDict.ContainsKey(itemType))
		{
			this.enchantsDict.Add(itemType, new WealthEnchant());
		}
	}

	public void GiveEnchant(WealthType itemType, TimeSpan expiresIn)
	{
		WealthEnchant wealthEnchant;
		if (this.enchantsDict.TryGetValue(itemType, out wealthEnchant))
		{
			// Merge adds expiresIn to an expiration still in the future and otherwise sets now
			// plus expiresIn, so an indefinite enchant becomes a timed one. For example, 2 hours
			// left plus 1 hour gives 3 hours.
			wealthEnchant.Merge(expiresIn);
		}
		else
		{
			this.enchantsDict.Add(itemType, new WealthEnchant(expiresIn));
		}
	}

	public void RemoveEnchant(WealthType itemType)
	{
		this.enchantsDict.Remove(itemType);
	}

	public DateTime LastHeartIncrease
	{
		get
		{
			return this.lastHeartIncrease;
		}
		set
		{
			this.lastHeartIncrease = value;
		}
	}

	public void AddLocally(WealthType resourceType, int amount, TransactionType txType, DateTime when)
	{
		if (!this.Resources.ContainsKey(resourceType))
		{
			this.Resources.Add(resourceType, 0);
		}
		int num = this.Resources[resourceType] + amount;
		// The result is clamped at 0 and, for LIVES, at MaxLives. With MaxLives 5, 3 lives plus 4
		// gives 5, and 10 rubies minus 15 gives 0.
		num = Mathf.Max(0, num);
		if (resourceType == WealthType.LIVES)
		{
			num = Mathf.Min(The.rubySetup.MaxLives, num);
		}
		this.Resources[resourceType] = num;
	}
}
