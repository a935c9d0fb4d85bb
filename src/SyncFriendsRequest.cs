/*
 * Sends a list of SyncFriend entries to integration/syncFriends and converts the list to and from
 * a JSON array of nested objects. CreateSyncFriendsRequest wraps a request built from the given
 * list through Server.WrapRequest.
 */
using Boomlagoon.JSON;
using System.Collections.Generic;
using UnityEngine;

public class SyncFriendsRequest : AbstractRequest
{
	public List<SyncFriend> friends;

	public override string url
	{
		get
		{
			return "integration/syncFriends";
		}
	}

	public SyncFriendsRequest()
	{
	}

	public SyncFriendsRequest(List<SyncFriend> friends)
	{
		// The list is stored by reference, so changes the caller makes later show up when the
		// request is serialized.
		this.friends = friends;
	}

	public static SyncFriendsRequest Deserialize(string s)
	{
		return SyncFriendsRequest.DeserializeJson(JsonObject.Parse(s));
	}

	public static SyncFriendsRequest DeserializeJson(JsonObject source)
	{
		if (source == null)
		{
			return null;
		}
		SyncFriendsRequest syncFriendsRequest = new SyncFriendsRequest();
		JSONArray array = source.GetArray("friends");
		// A missing friends array leaves friends null rather than an empty list.
		if (array != null)
		{
			syncFriendsRequest.friends = new List<SyncFriend>();
			foreach (JSONValue jsonvalue in array)
			{
				SyncFriend item = SyncFriend.DeserializeJson(jsonvalue.Obj);
				syncFriendsRequest.friends.Add(item);
			}
		}
		return syncFriendsRequest;
	}

	public override string Serialize()
	{
		return this.SerializeJson().ToString();
	}

	public JsonObject SerializeJson()
	{
		JsonObject jsonObject = new JsonObject();
		jsonObject.Add("_t", "SyncFriendsRequest");
		if (this.friends != null)
		{
			JSONArray jsonarray = new JSONArray();
			foreach (SyncFriend syncFriend in this.friends)
			{
				if (syncFriend != null)
				{
					jsonarray.Add(syncFriend.SerializeJson());
				}
				else
				{
					// A null entry is kept as a JSON null, so array positions match the list; for
					// example, [a, null, b] serializes to three elements.
					jsonarray.Add(new JSONValue((JsonObject)null));
				}
			}
			jsonObject.Add("friends", jsonarray);
		}
		return jsonObject;
	}

	public static AbstractRequest CreateSyncFriendsRequest(List<SyncFriend> friends)
	{
		SyncFriendsRequest request = new SyncFriendsRequest(friends);
		return Server.WrapRequest(request);
	}
}
