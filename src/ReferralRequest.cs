/*
 * Sends a referrer uid to integration/referral. ReportReferer builds the request and wraps it, and
 * ReportRefererRequest posts that wrapped request through Server.SendPostRequest.
 */
using Boomlagoon.JSON;
using UnityEngine;

/// <summary>
/// Wrapper for referral request.
/// </summary>
public class ReferralRequest : AbstractRequest
{
	public string uid;

	public override string url
	{
		get
		{
			return "integration/referral";
		}
	}

	public ReferralRequest()
	{
	}

	public ReferralRequest(string uid)
	{
		this.uid = uid;
	}

	public static ReferralRequest Deserialize(string s)
	{
		return ReferralRequest.DeserializeJson(JsonObject.Parse(s));
	}

	public static ReferralRequest DeserializeJson(JsonObject source)
	{
		if (source == null)
		{
			return null;
		}
		return new ReferralRequest {
			uid = source.GetString("uid")
		};
	}

	public override string Serialize()
	{
		return this.SerializeJson().ToString();
	}

	public JsonObject SerializeJson()
	{
		JsonObject jsonObject = new JsonObject();
		jsonObject.Add("_t", "ReferralRequest");
		// A null uid is left out of the JSON rather than written as null.
		if (this.uid != null)
		{
			jsonObject.Add("uid", this.uid);
		}
		return jsonObject;
	}

	public static AbstractRequest ReportReferer(string uid)
	{
		ReferralRequest request = new ReferralRequest(uid);
		return Server.WrapRequest(request);
	}

	public static void ReportRefererRequest(string referer)
	{
		// This method returns nothing and passes null as the second argument, so its caller never
		// sees a result from the post.
		Server.SendPostRequest(ReferralRequest.ReportReferer(referer), null);
	}
}
