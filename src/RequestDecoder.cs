/// <summary>
/// Base of the server's answer types; OnDeserialized runs once their fields are read.
/// </summary>
public abstract class RequestDecoder<T>
{
	public abstract string Serialize();

	public virtual void OnDeserialized()
	{
	}
}
