/// <summary>
/// A request to the lobby server: its path and its JSON body.
/// </summary>
public abstract class AbstractRequest
{
	public abstract string url
	{
		get;
	}

	public abstract string Serialize();
}
