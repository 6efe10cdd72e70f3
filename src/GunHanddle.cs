using UnityEngine;

/// <summary>
/// Holds the player's guns, indexed as BHGameSetting.Gun counts them; one at a time is in hand.
/// </summary>
public class GunHanddle : MonoBehaviour
{
    public static GunHanddle instance;

    public Weapon[] guns;
    public Weapon CurrentGun;

    void Awake()
    {
        instance = this;
    }

    /// <summary>
    /// Takes the gun whose object is named id in hand and tells the HUD its index.
    /// </summary>
    public void SetWeapon(string id)
    {
        for (int i = 0; i < guns.Length; i++)
        {
            if (guns[i].name != id)
                continue;
            CurrentGun = guns[i];
            CurrentGun.SetActive(true);
            WeaponController rifle = CurrentGun as WeaponController;
            if (rifle)
            {
                WeaponController.Instance = rifle;
                BHAmmoControll.Instance.SetImageAmmo(rifle.ammo.ammoPack);
                rifle.ChangeClipSize();
            }
            BHWeaponEventAggregator.chooseWeaponEvent.Invoke(i);
            return;
        }
    }

    public void RemoveWeapons()
    {
        if (CurrentGun is WeaponController)
            ((WeaponController)CurrentGun).NullClipSize();
        for (int i = 0; i < guns.Length; i++)
        {
            if (guns[i].gameObject.activeSelf)
                guns[i].SetActive(false);
        }
        CurrentGun = null;
    }
}
