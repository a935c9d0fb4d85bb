/// <summary>
/// A save format that Saves can store.
/// </summary>
public abstract class ProgressAbstract
{
    public abstract string Serialize();
}
