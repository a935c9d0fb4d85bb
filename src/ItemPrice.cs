using System;
using Boomlagoon.JSON;
using UnityEngine;

/// <summary>
/// Wrapper for server ItemPrice.
/// </summary>
[Serializable]
public class ItemPrice
{
	public float price;

	/// Initial part of rubies to be changed to user wallet.
	public int baseRubies;

	/// Bonus part of rubies to be changed to user wallet.
	public int bonusRubies;

	public float priceUsd;

	public int productId;

	/// <summary>
	/// to hide sale on this product client side
	/// use to show ad
	/// </summary>
	public bool hidden;

	/// <summary>
	/// to customize discount for particle product
	/// </summary>
	public int discount;

	public bool givesNoAds;

	public PurchaseType purchaseType;

	public ItemPrice()
	{
	}

	public ItemPrice(float price, int baseRubies, int bonusRubies, float priceUsd, int productId = 0, bool hidden = false, bool givesNoAds = false, PurchaseType type = PurchaseType.RubyPurchase)
	{
		this.price = price;
		this.baseRubies = baseRubies;
		this.bonusRubies = bonusRubies;
		this.priceUsd = priceUsd;
		this.productId = productId;
		this.hidden = hidden;
		this.givesNoAds = givesNoAds;
		this.purchaseType = type;
	}

	public static ItemPrice Deserialize(string s)
	{
		return ItemPrice.DeserializeJson(JsonObject.Parse(s));
	}

	public static ItemPrice DeserializeJson(JsonObject source)
	{
		if (source == null)
		{
			return null;
		}
		ItemPrice itemPrice = new ItemPrice();
		// A missing or non-numeric price reads as NaN and leaves the field at zero instead of
		// storing NaN.
		float price = (float)source.GetNumber("price");
		if (!float.IsNaN(price))
		{
			itemPrice.price = price;
		}
		// Integer fields are narrowed from long, so values outside the int range wrap.
		itemPrice.baseRubies = (int)source.GetLong("baseRubies");
		itemPrice.bonusRubies = (int)source.GetLong("bonusRubies");
		float priceUsd = (float)source.GetNumber("priceUsd");
		if (!float.IsNaN(priceUsd))
		{
			itemPrice.priceUsd = priceUsd;
		}
		itemPrice.productId = (int)source.GetLong("productId");
		itemPrice.hidden = source.GetBoolean("hidden");
		itemPrice.discount = (int)source.GetLong("discount");
		itemPrice.givesNoAds = source.GetBoolean("givesNoAds");
		// RubyPurchase is the fallback for a missing, empty or unknown purchaseType; errors are
		// logged, not thrown.
		itemPrice.purchaseType = PurchaseType.RubyPurchase;
		try
		{
			string text = Utils.DecodeEncodedNonAsciiCharacters(source.GetString("purchaseType"));
			if (text != string.Empty)
			{
				itemPrice.purchaseType = (PurchaseType)Enum.Parse(typeof(PurchaseType), text);
			}
		}
		catch (Exception ex)
		{
			Debug.LogError("Enum parse error " + ex);
		}
		return itemPrice;
	}

	public string Serialize()
	{
		return this.SerializeJson().ToString();
	}

	public JsonObject SerializeJson()
	{
		JsonObject jsonObject = new JsonObject();
		// Zero and false fields are left out, so the output is compact and reading it back gives
		// the same defaults.
		if (this.price != 0f)
		{
			jsonObject.Add("price", this.price);
		}
		if (this.baseRubies != 0)
		{
			jsonObject.Add("baseRubies", this.baseRubies);
		}
		if (this.bonusRubies != 0)
		{
			jsonObject.Add("bonusRubies", this.bonusRubies);
		}
		if (this.priceUsd != 0f)
		{
			jsonObject.Add("priceUsd", this.priceUsd);
		}
		if (this.productId != 0)
		{
			jsonObject.Add("productId", this.productId);
		}
		if (this.hidden)
		{
			jsonObject.Add("hidden", this.hidden);
		}
		if (this.discount != 0)
		{
			jsonObject.Add("discount", this.discount);
		}
		if (this.givesNoAds)
		{
			jsonObject.Add("givesNoAds", this.givesNoAds);
		}
		// purchaseType is the only field written unconditionally.
		jsonObject.Add("purchaseType", Utils.EncodeNonAsciiCharacters(this.purchaseType.ToString()));
		return jsonObject;
	}

	/// <summary>
	/// Constructs price card with predefined discount.
	/// </summary>
	/// <returns>Predefined price card.</returns>
	/// <param name="price"> Price in game currency.</param>
	/// <param name="baseRubies">Base ruby count.</param>
	/// <param name="bonusRubies">Bonus ruby count.</param>
	/// <param name="priceUsd">Price in usd.</param>
	/// <param name="discount">Discount in percent.</param>
	public static ItemPrice ConstructWithDiscount(float price, int baseRubies, int bonusRubies, float priceUsd, int discount, int productId = 0, bool hidden = false, bool givesNoAds = false, PurchaseType type = PurchaseType.RubyPurchase)
	{
		// Same as the main constructor, with discount set afterwards because the constructor takes
		// no discount.
		return new ItemPrice(price, baseRubies, bonusRubies, priceUsd, productId, hidden, givesNoAds, type)
		{
			discount = discount
		};
	}

	/// <summary>
	/// Total rubies credited, for example 100 base plus 20 bonus gives 120.
	/// </summary>
	public int GetValue()
	{
		return this.baseRubies + this.bonusRubies;
	}
}
