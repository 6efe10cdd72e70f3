/// <summary>
/// The actions a key can be bound to; Null marks a key bound to nothing.
/// </summary>
public enum KeyType
{
    Null,
    Use,
    Sprint,
    FirstWeapon,
    SecondWeapon,
    UseHeal,
    Jump,
    Inventory,
    Dog,
    NightVision,
    Reload,
    Shoot,
    Aim
}
