using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The inventory's screen: the panel the Inventory key opens and closes, the chest cells, and the
/// tooltip of the item under the pointer.
/// </summary>
public class InventoryInterface : MonoBehaviour
{
    public static InventoryInterface Instance;
    public static bool DragItem;

    public GameObject inventoryPanel;
    public List<GameObject> createCell = new List<GameObject>();
    public GameObject tooltip;
    public Text tooltipText;

    void Awake()
    {
        Instance = this;
    }

    public void SwitchInventory()
    {
        bool open = !inventoryPanel.activeSelf;
        inventoryPanel.SetActive(open);
        MouseLock.MouseLocked = !open;
    }

    public void ShowTooltip(Cell cell)
    {
        bool show = cell != null && cell.ItemSlot != null;
        tooltip.SetActive(show);
        if (show)
            tooltipText.text = cell.ItemSlot.NameItem + "\n" + cell.ItemSlot.TooltipItem;
    }
}
