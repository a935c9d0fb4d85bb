using Boomlagoon.JSON;
using System;
using UnityEngine;

/// <summary>
/// A timed or indefinite boost; expiry is compared against local time, not UTC.
/// </summary>
public class WealthEnchant
{
	/// <summary>
	/// Indefinite item have this property set to null.
	/// </summary>
	public DateTime? expirationTime;

	public WealthEnchant(TimeSpan expiresIn)
	{
		this.expirationTime = DateTime.Now.Add(expiresIn);
	}

	public WealthEnchant()
	{
	}

	public static WealthEnchant Deserialize(string s)
	{
		return WealthEnchant.DeserializeJson(JsonObject.Parse(s));
	}

	public static WealthEnchant DeserializeJson(JsonObject source)
	{
		if (source == null)
		{
			return null;
		}
		WealthEnchant wealthEnchant = new WealthEnchant();
		// A present but empty or badly formatted value also leaves expirationTime null, making the
		// enchant indefinite.
		if (source.ContainsKey("expirationTime"))
		{
			if (!string.IsNullOrEmpty(source.GetString("expirationTime")))
			{
				try
				{
					wealthEnchant.expirationTime = DateTime.Parse(source.GetString("expirationTime"));
				}
				catch (FormatException)
				{
					Debug.Log("Wrong date format: " + source.GetString("expirationTime"));
				}
			}
		}
		else
		{
			wealthEnchant.expirationTime = null;
		}
		return wealthEnchant;
	}

	public string Serialize()
	{
		return this.SerializeJson().ToString();
	}

	public JsonObject SerializeJson()
	{
		JsonObject jsonObject = new JsonObject();
		jsonObject.Add("_t", "WealthEnchant");
		if (this.expirationTime.HasValue)
		{
			// A default DateTime is skipped.
			if (this.expirationTime != default(DateTime))
			{
				jsonObject.Add("expirationTime", this.expirationTime.Value.ToString("o"));
			}
		}
		return jsonObject;
	}

	/// <summary>
	/// Indefinite items can not expire.
	/// </summary>
	public bool CanExpire()
	{
		return this.expirationTime != null;
	}

	public bool Expired()
	{
		// Expiry uses local DateTime.Now, matching how expirationTime is set.
		return this.CanExpire() && this.expirationTime < DateTime.Now;
	}

	/// <summary>
	/// If item is not expired and has greater subscription time
	/// we expand it by given timespan, otherwise we subscribe
	/// item to current time + given time.
	/// </summary>
	/// <param name="expiresIn">Subscription time.</param>
	public void Merge(TimeSpan expiresIn)
	{
		// A still-active enchant is extended from its current end, for example 2 hours left plus 1
		// hour gives 3 hours; an expired or indefinite one restarts at now plus expiresIn.
		if (this.expirationTime == null || (DateTime.Now.Add(expiresIn) > this.expirationTime.Value))
		{
			if (this.expirationTime != null && this.expirationTime.Value > DateTime.Now)
			{
				this.expirationTime = this.expirationTime.Value.Add(expiresIn);
			}
			else
			{
				this.expirationTime = DateTime.Now.Add(expiresIn);
			}
		}
		else
		{
			this.expirationTime = this.expirationTime.Value.Add(expiresIn);
		}
	}
}
