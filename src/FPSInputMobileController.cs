using UnityEngine;

/// <summary>
/// The touch controls' entry points; ZoomAdjust sets the held gun's zoom level.
/// </summary>
public class FPSInputMobileController : MonoBehaviour
{
    public static void ZoomAdjust(int level)
    {
        if (GunHanddle.instance && GunHanddle.instance.CurrentGun)
            GunHanddle.instance.CurrentGun.ZoomDelta(level);
    }
}
