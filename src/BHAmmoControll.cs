/*
 * Shows the magazine as a row of bullet images beside a text label: SetImageAmmo rebuilds the row
 * with one image per round, ChangeBulletSprite marks how many are still loaded, and
 * DestroyAllWeapons empties it.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The ammo HUD: the rounds label and a bullet image a round of the magazine, full or spent.
/// </summary>
public class BHAmmoControll : MonoBehaviour
{
    public static BHAmmoControll Instance;

    public Text ammoText;
    public Transform bulletParent;
    public GameObject bulletPrefab;
    public Sprite bulletFull;
    public Sprite bulletEmpty;

    List<Image> bullets = new List<Image>();

    void Awake()
    {
        Instance = this;
    }

    public void SetImageAmmo(int count)
    {
        DestroyAllWeapons();
        for (int i = 0; i < count; i++)
            bullets.Add(Instantiate(bulletPrefab, bulletParent).GetComponent<Image>());
    }

    public void SetGunAmmo(string label)
    {
        ammoText.text = label;
    }

    public void ChangeBulletSprite(int ammo)
    {
        // The first ammo images show full, the rest spent: with 5 images and ammo 3, indices 0 to
        // 2 are full and 3 to 4 empty.
        for (int i = 0; i < bullets.Count; i++)
            bullets[i].sprite = i < ammo ? bulletFull : bulletEmpty;
    }

    public void DestroyAllWeapons()
    {
        for (int i = 0; i < bullets.Count; i++)
            Destroy(bullets[i].gameObject);
        bullets.Clear();
    }
}
