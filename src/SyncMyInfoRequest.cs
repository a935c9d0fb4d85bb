/*
 * Carries a name, photo, gender, age and language to integration/syncMyInfo, mapping them to and
 * from a JSON object tagged with "_t".
 */
using Boomlagoon.JSON;
using UnityEngine;

public class SyncMyInfoRequest : AbstractRequest
{
	public string name;

	public string photo;

	public string gender;

	public int age;

	public string lang;

	public override string url
	{
		get
		{
			return "integration/syncMyInfo";
		}
	}

	/// <summary>
	/// Leaves every field unset so DeserializeJson's object initializer can fill them.
	/// </summary>
	public SyncMyInfoRequest()
	{
	}

	public SyncMyInfoRequest(string name, string photo, string gender, int age, string lang)
	{
		this.name = name;
		this.photo = photo;
		this.gender = gender;
		this.age = age;
		this.lang = lang;
	}

	public static SyncMyInfoRequest Deserialize(string s)
	{
		return SyncMyInfoRequest.DeserializeJson(JsonObject.Parse(s));
	}

	public static SyncMyInfoRequest DeserializeJson(JsonObject source)
	{
		if (source == null)
		{
			return null;
		}
		// age is read with GetLong and then narrowed to int.
		return new SyncMyInfoRequest {
			name = source.GetString("name"),
			photo = source.GetString("photo"),
			gender = source.GetString("gender"),
			age = (int)source.GetLong("age"),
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
		// The "_t" tag names the type and is always written first.
		jsonObject.Add("_t", "SyncMyInfoRequest");
		if (this.name != null)
		{
			jsonObject.Add("name", this.name);
		}
		if (this.photo != null)
		{
			jsonObject.Add("photo", this.photo);
		}
		if (this.gender != null)
		{
			jsonObject.Add("gender", this.gender);
		}
		// An age of 0 counts as unset and is left out like the null strings, so a real age of 0
		// cannot be told apart from no age.
		if (this.age != 0)
		{
			jsonObject.Add("age", this.age);
		}
		if (this.lang != null)
		{
			jsonObject.Add("lang", this.lang);
		}
		return jsonObject;
	}
}
