using UnityEngine;

/// <summary>
/// The player's bag and weapon cells: counts and takes items, moves chest items in (stacking up to
/// each item's MaxStack), and equips the gun of a weapon cell.
/// </summary>
public class Inventory : MonoBehaviour
{
    public static Inventory Instance;

    public Cell[] weaponCells;
    public Cell[] cells;
    /// <summary>
    /// The weapon item of each gun, indexed as BHGameSetting.Gun counts them.
    /// </summary>
    public Item[] weapons;

    void Awake()
    {
        Instance = this;
        // The gun chosen in the menu is read from prefs before Start puts it in hand.
        BHGameSetting.ReadPrefs();
    }

    void Start()
    {
        // The gun chosen in the menu goes in the first weapon cell, which takes it in hand.
        weaponCells[0].ItemSlot = weapons[BHGameSetting.Gun];
        weaponCells[0].CountItems = 1;
    }

    public void EquipWeapon(int cell)
    {
        Item item = weaponCells[cell].ItemSlot;
        if (item == null)
            return;
        GunHanddle.instance.RemoveWeapons();
        GunHanddle.instance.SetWeapon(item.IdItem);
    }

    public int GetCountItem(Item item)
    {
        int count = 0;
        for (int i = 0; i < cells.Length; i++)
        {
            if (item != null && cells[i].ItemSlot != null && cells[i].ItemSlot.IdItem == item.IdItem)
                count += cells[i].CountItems;
        }
        return count;
    }

    public void GetItem(Item item, int count)
    {
        for (int i = cells.Length - 1; i >= 0 && count > 0; i--)
        {
            if (cells[i].ItemSlot == null || cells[i].ItemSlot.IdItem != item.IdItem)
                continue;
            int take = Mathf.Min(count, cells[i].CountItems);
            cells[i].CountItems -= take;
            count -= take;
        }
    }

    public void AddItem(CellChest chest)
    {
        Item item = chest.ItemSlot;
        int left = chest.CountItems;
        if (item.ItemType == TypeItem.Weapon)
        {
            for (int i = 0; i < weaponCells.Length && left > 0; i++)
            {
                if (weaponCells[i].ItemSlot != null)
                    continue;
                weaponCells[i].ItemSlot = item;
                weaponCells[i].CountItems = 1;
                left--;
            }
        }
        else
        {
            // Stacks onto cells holding the same item first, then fills empty cells.
            for (int pass = 0; pass < 2; pass++)
            {
                for (int i = 0; i < cells.Length && left > 0; i++)
                {
                    bool same = cells[i].ItemSlot != null && cells[i].ItemSlot.IdItem == item.IdItem;
                    if (pass == 0 ? !same : cells[i].ItemSlot != null)
                        continue;
                    int put = Mathf.Min(left, item.MaxStack - (same ? cells[i].CountItems : 0));
                    if (put <= 0)
                        continue;
                    if (!same)
                        cells[i].ItemSlot = item;
                    cells[i].CountItems += put;
                    left -= put;
                }
            }
        }
        chest.CountItems = left;

        WeaponController rifle = GunHanddle.instance ? GunHanddle.instance.CurrentGun as WeaponController : null;
        if (rifle)
            rifle.ChangeClipSize();
    }
}
