/*
 * Pairs a PurchaseKind with an ItemPrice and maps the pair to and from JSON, storing the kind as
 * its encoded enum name and the price as a nested object.
 */
using Boomlagoon.JSON;
using System;
using UnityEngine;

/// <summary>
/// Wrapper for server PurchaseItemPricePair.
/// </summary>
[Serializable]
public class PurchaseItemPricePair
{
	public PurchaseKind purchaseKind;

	public ItemPrice value;

	public static PurchaseItemPricePair Deserialize(string s)
	{
		return PurchaseItemPricePair.DeserializeJson(JsonObject.Parse(s));
	}

	public static PurchaseItemPricePair DeserializeJson(JsonObject source)
	{
		if (source == null)
		{
			return null;
		}
		PurchaseItemPricePair purchaseItemPricePair = new PurchaseItemPricePair();
		// None is the fallback value. An empty purchaseKind string keeps it, and a name that fails
		// to parse is logged instead of thrown.
		purchaseItemPricePair.purchaseKind = PurchaseKind.None;
		try
		{
			string text = Utils.DecodeEncodedNonAsciiCharacters(source.GetString("purchaseKind"));
			if (text != string.Empty)
			{
				purchaseItemPricePair.purchaseKind = (PurchaseKind)Enum.Parse(typeof(PurchaseKind), text);
			}
		}
		catch (Exception ex)
		{
			Debug.LogError("Enum parse error " + ex);
		}
		// Without a "value" object, the pair keeps a null price.
		JsonObject valueObject = source.GetObject("value");
		if (valueObject != null)
		{
			purchaseItemPricePair.value = ItemPrice.DeserializeJson(valueObject);
		}
		return purchaseItemPricePair;
	}

	public string Serialize()
	{
		return this.SerializeJson().ToString();
	}

	public JsonObject SerializeJson()
	{
		JsonObject jsonObject = new JsonObject();
		// purchaseKind is always written, even when it is None.
		jsonObject.Add("purchaseKind", Utils.EncodeNonAsciiCharacters(this.purchaseKind.ToString()));
		if (this.value != null)
		{
			jsonObject.Add("value", this.value.SerializeJson());
		}
		return jsonObject;
	}
}
