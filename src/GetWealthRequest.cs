/*
 * Represents a request with no fields for the wealth/info endpoint; its JSON body holds only the
 * "_t" type tag, and CreateWealthRequest wraps a fresh instance through Server.WrapRequest.
 */
using Boomlagoon.JSON;
using UnityEngine;

public class GetWealthRequest : AbstractRequest
{
	public override string url
	{
		get
		{
			return "wealth/info";
		}
	}

	public GetWealthRequest()
	{
	}

	public static GetWealthRequest Deserialize(string s)
	{
		return GetWealthRequest.DeserializeJson(JsonObject.Parse(s));
	}

	public static GetWealthRequest DeserializeJson(JsonObject source)
	{
		if (source == null)
		{
			return null;
		}
		// No keys are read, so any non-null object yields the same empty request.
		return new GetWealthRequest();
	}

	public override string Serialize()
	{
		return this.SerializeJson().ToString();
	}

	public JsonObject SerializeJson()
	{
		return new JsonObject {
			{
				"_t",
				"GetWealthRequest"
			}
		};
	}

	public static AbstractRequest CreateWealthRequest()
	{
		GetWealthRequest request = new GetWealthRequest();
		return Server.WrapRequest(request);
	}
}
