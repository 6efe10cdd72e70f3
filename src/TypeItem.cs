/// <summary>
/// Kinds of inventory items: weapons go in the weapon cells, ammo in the bag.
/// </summary>
public enum TypeItem
{
    Weapon,
    Ammo
}
