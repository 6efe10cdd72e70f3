/*
 * Shows one inventory slot with an item icon and a stack count. For a weapon-type cell it also
 * keeps the equipped gun in step with the slot. Setting ItemSlot redraws the icon and, in a weapon
 * cell, swaps the gun through GunHanddle. Setting CountItems updates the count label and clears
 * the slot through the virtual ItemSlot property once the count reaches zero, so a derived cell's
 * override runs then.
 */
using UnityEngine;
using UnityEngine.UI;

public class Cell : MonoBehaviour
{

    public delegate void OnDropEventHandler(Cell cell);

    public OnDropEventHandler onDrop;
    protected Item itemSlot;
    public TypeItem currentItemType;

    [SerializeField]
    protected Text CountItem;
    [SerializeField]
    protected Image itemImage;
    private int countItems = 0;
    public bool click = false;
    /// <summary>
    /// Cached in OnEnable; OnEnter and OnExit swap its sprite between normalSprite and
    /// activeSprite.
    /// </summary>
    private Image cellImg;

    public Sprite normalSprite;
    public Sprite activeSprite;

    void OnEnable()
    {
        cellImg = GetComponent<Image>();
    }

    protected void OnEnter()
    {
        cellImg.sprite = activeSprite;
    }

    protected void OnExit()
    {
        cellImg.sprite = normalSprite;
    }

    public virtual Item ItemSlot
    {
        get
        {
            return itemSlot;
        }
        set
        {
            // When a weapon cell is emptied, the gun is removed only if the leaving item's IdItem
            // equals the current gun's name.
            if (value == null && currentItemType == TypeItem.Weapon)
            {
                if (GunHanddle.instance.CurrentGun != null)
                {
                    if (itemSlot != null)
                    {
                        if (itemSlot.IdItem == GunHanddle.instance.CurrentGun.name)
                        {
                            GunHanddle.instance.RemoveWeapons();
                        }
                    }
                }
            }

            itemSlot = value; // Кладёт предмет в итем слот -> делает для него иконку
            if (itemSlot == null) // Если итем слот пуст -> Убирает картинку и количество итемов
            {
                CountItem.text = "";
                itemImage.enabled = false;
                return;
            }
            itemImage.enabled = true;
            itemImage.sprite = itemSlot.IconItem;

            // Any non-null item in a weapon cell re-equips: the current weapon is removed and the
            // one named by IdItem is set, even if it was already held.
            if (currentItemType == TypeItem.Weapon)
            {
                GunHanddle.instance.RemoveWeapons();
                GunHanddle.instance.SetWeapon(itemSlot.IdItem);
            }
        }
    }

    public int CountItems
    {
        get
        {
            return countItems;
        }
        set
        {
            // A negative count is stored as given and falls to the label-clearing branch, so the
            // item stays in the slot.
            countItems = value;

            if (countItems == 0) // Если количество предметов = 0 -> Убирает итем из ячейки
            {
                ItemSlot = null;
                return;
            }

            if (countItems > 1) // Если предметов больше одного -> добавляет в текст
            {
                CountItem.text = countItems.ToString();
            }
            else // Если предмет( между ячейками передвигаются не копии а 1 предмет ) меньше равен 1 или удалили предмет -> убирает текст
            {
                CountItem.text = "";
            }
        }
    }
}
