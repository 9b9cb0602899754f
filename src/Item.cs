/// <summary>
/// Holds a consumable flag and an id, which starts at -1.
/// </summary>
public class Item
{
    public bool consumable;
    public int id = -1;
}
