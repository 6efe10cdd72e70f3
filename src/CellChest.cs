/*
 * A chest cell that, once emptied, removes itself from InventoryInterface's createCell list and
 * destroys its GameObject. A click hands the cell to Inventory.AddItem, and hovering shows or
 * hides the tooltip.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class CellChest : Cell, IPointerClickHandler, IPointerEnterHandler, IPointerExitHandler
{
    public override Item ItemSlot
    {
        get
        {
            return itemSlot;
        }
        set
        {
            itemSlot = value; // Кладёт предмет в итем слот -> делает для него иконку
            if (itemSlot == null) // Если итем слот пуст -> Убирает картинку и количество итемов
            {
                CountItem.text = "";
                itemImage.enabled = false;
                // Because CountItems = 0 sets this property, a chest stack counted down to zero
                // destroys its own cell.
                InventoryInterface.Instance.createCell.Remove(gameObject);
                Destroy(gameObject);
                return;
            }
            itemImage.enabled = true;
            itemImage.sprite = itemSlot.IconItem;
        }
    }

    public void OnPointerClick(PointerEventData eventData)
    {
        if (ItemSlot != null)
        {
            Inventory.Instance.AddItem(this);
            InventoryInterface.Instance.ShowTooltip(null);
        }
    }

    public void OnPointerEnter(PointerEventData eventData)
    {

        // click turns on only while an item is being dragged over an empty cell, and OnPointerExit
        // turns it back off under the same conditions.
        if (ItemSlot == null && InventoryInterface.DragItem == true && click == false)
        {
            click = true;
        }
        InventoryInterface.Instance.ShowTooltip(this);
    }
    public void OnPointerExit(PointerEventData eventData)
    {

        if (ItemSlot == null && InventoryInterface.DragItem == true && click == true)
        {
            click = false;
        }
        InventoryInterface.Instance.ShowTooltip(null);
    }
}
