/*
 * Holds the type, source and language for the payment endpoint and converts them to and from a
 * JSON object tagged with "_t".
 */
using Boomlagoon.JSON;
using UnityEngine;

/// <summary>
/// Wrapper for server InitPayment.
/// </summary>
public class InitPayment : AbstractRequest
{
	public override string url
	{
		get
		{
			return "payment";
		}
	}

	public string type;

	public string source;

	public string lang;

	/// <summary>
	/// Leaves all three fields null; DeserializeJson fills them through its object initializer.
	/// </summary>
	public InitPayment()
	{
	}

	public InitPayment(string source)
	{
		this.source = source;
		// This constructor also records the current Localization.language, while type stays null
		// until it is set.
		this.lang = Localization.language;
	}

	public static InitPayment Deserialize(string s)
	{
		return InitPayment.DeserializeJson(JsonObject.Parse(s));
	}

	public static InitPayment DeserializeJson(JsonObject source)
	{
		if (source == null)
		{
			return null;
		}
		return new InitPayment {
			type = source.GetString("type"),
			source = source.GetString("source"),
			lang = source.GetString("lang")
		};
	}

	public override string Serialize()
	{
		return this.SerializeJson().ToString();
	}

	public JsonObject SerializeJson()
	{
		JsonObject jsonObject = new JsonObject();
		jsonObject.Add("_t", "InitPayment");
		// Each null string is left out of the JSON, so only fields that were set are sent.
		if (this.type != null)
		{
			jsonObject.Add("type", this.type);
		}
		if (this.source != null)
		{
			jsonObject.Add("source", this.source);
		}
		if (this.lang != null)
		{
			jsonObject.Add("lang", this.lang);
		}
		return jsonObject;
	}
}
