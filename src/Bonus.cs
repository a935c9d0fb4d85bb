/// <summary>
/// A bonus the game can give, known by its id.
/// </summary>
public class Bonus
{
    public string id;

    public Bonus(string id)
    {
        this.id = id;
    }
}
