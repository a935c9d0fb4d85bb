/// <summary>
/// A number of items of one kind and color, as shown in level goals.
/// </summary>
public class ItemCount
{
    public int Count;
    public ItemKind ItemKind;
    public ColorKind Color;
}
