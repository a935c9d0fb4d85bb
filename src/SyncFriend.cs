/*
 * One friend's uid and name, read from and written to JSON. A null source gives null, a null field
 * is left out when writing, and a _t type tag is always added.
 */
using Boomlagoon.JSON;

/// <summary>
/// A social network friend sent in SyncFriendsRequest.
/// </summary>
public class SyncFriend
{
	public string uid;

	public string name;

	public static SyncFriend DeserializeJson(JsonObject source)
	{
		if (source == null)
		{
			return null;
		}
		return new SyncFriend {
			uid = source.GetString("uid"),
			name = source.GetString("name")
		};
	}

	public JsonObject SerializeJson()
	{
		JsonObject jsonObject = new JsonObject();
		jsonObject.Add("_t", "SyncFriend");
		if (this.uid != null)
		{
			jsonObject.Add("uid", this.uid);
		}
		if (this.name != null)
		{
			jsonObject.Add("name", this.name);
		}
		return jsonObject;
	}
}
