/// <summary>
/// Static events of picking up carcasses; BackDoorEvent opens (true) or closes (false) the car's
/// back door.
/// </summary>
public static class PickUpEvents
{
    public static WeaponEventBool BackDoorEvent = new WeaponEventBool();
}
