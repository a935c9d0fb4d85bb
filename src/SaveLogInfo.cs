/*
 * Holds a description, a hash string, a creation time and a format number, and converts them to
 * and from JSON tagged with "_t". ToString gives a readable one-line summary of the four values.
 */
using Boomlagoon.JSON;
using UnityEngine;

public class SaveLogInfo : RequestDecoder<SaveLogInfo>
{
	public string description;

	public string saveHash;

	public long createdAt;

	public int format;

	public SaveLogInfo()
	{
	}

	public static SaveLogInfo Deserialize(string s)
	{
		return SaveLogInfo.DeserializeJson(JsonObject.Parse(s));
	}

	public static SaveLogInfo DeserializeJson(JsonObject source)
	{
		if (source == null)
		{
			return null;
		}
		SaveLogInfo saveLogInfo = new SaveLogInfo();
		saveLogInfo.description = source.GetString("description");
		saveLogInfo.saveHash = source.GetString("saveHash");
		saveLogInfo.createdAt = source.GetLong("createdAt");
		saveLogInfo.format = (int)source.GetLong("format");
		// OnDeserialized runs only after every field is filled, so it sees the final values.
		saveLogInfo.OnDeserialized();
		return saveLogInfo;
	}

	public override string Serialize()
	{
		return this.SerializeJson().ToString();
	}

	public JsonObject SerializeJson()
	{
		JsonObject jsonObject = new JsonObject();
		jsonObject.Add("_t", "SaveLogInfo");
		if (this.description != null)
		{
			jsonObject.Add("description", this.description);
		}
		if (this.saveHash != null)
		{
			jsonObject.Add("saveHash", this.saveHash);
		}
		// A createdAt or format of zero is left out, the same way null strings are.
		if (this.createdAt != 0L)
		{
			jsonObject.Add("createdAt", this.createdAt);
		}
		if (this.format != 0)
		{
			jsonObject.Add("format", this.format);
		}
		return jsonObject;
	}

	public override string ToString()
	{
		// For example, description "a", hash "h", createdAt 5 and format 1 give "Description: a,
		// SaveHash: h, CreatedAt: 5, Format: 1".
		return string.Format("Description: {0}, SaveHash: {1}, CreatedAt: {2}, Format: {3}", this.description, this.saveHash, this.createdAt, this.format);
	}
}
