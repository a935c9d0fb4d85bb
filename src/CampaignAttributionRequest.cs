/*
 * Carries one campaign attribution string to the account/campaignAttribution endpoint and converts
 * it to and from a JSON object tagged with "_t". ReportCampaignAttribution builds such a request
 * and hands it to Server.WrapRequest.
 */
using Boomlagoon.JSON;
using UnityEngine;

/// <summary>
/// Wrapper class for CampaignAttributionRequest.
/// </summary>
public class CampaignAttributionRequest : AbstractRequest
{
	public string campaignAttribution;

	public override string url
	{
		get
		{
			return "account/campaignAttribution";
		}
	}

	public CampaignAttributionRequest()
	{
	}

	public CampaignAttributionRequest(string campaignAttribution)
	{
		this.campaignAttribution = campaignAttribution;
	}

	public static CampaignAttributionRequest Deserialize(string s)
	{
		// If JsonObject.Parse returns null, DeserializeJson turns that into a null request rather
		// than an empty one.
		return CampaignAttributionRequest.DeserializeJson(JsonObject.Parse(s));
	}

	public static CampaignAttributionRequest DeserializeJson(JsonObject source)
	{
		if (source == null)
		{
			return null;
		}
		return new CampaignAttributionRequest {
			campaignAttribution = source.GetString("campaignAttribution")
		};
	}

	public override string Serialize()
	{
		return this.SerializeJson().ToString();
	}

	public JsonObject SerializeJson()
	{
		JsonObject jsonObject = new JsonObject();
		jsonObject.Add("_t", "CampaignAttributionRequest");
		// A null attribution leaves the key out of the JSON entirely instead of writing a null
		// value.
		if (this.campaignAttribution != null)
		{
			jsonObject.Add("campaignAttribution", this.campaignAttribution);
		}
		return jsonObject;
	}

	public static AbstractRequest ReportCampaignAttribution(string campaignAttribution)
	{
		CampaignAttributionRequest request = new CampaignAttributionRequest(campaignAttribution);
		return Server.WrapRequest(request);
	}
}
