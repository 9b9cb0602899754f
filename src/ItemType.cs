/// <summary>
/// Kinds of item a slot can hold; None marks an empty slot.
/// </summary>
public enum ItemType
{
    None = -1,
    Valve = 0,
    Battery = 1,
    Pill = 999
}
