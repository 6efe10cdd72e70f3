/*
 * ScriptableObject asset holding an inventory item's display and stacking data plus weapon stats,
 * created through the Inventory/Item asset menu.
 */
using UnityEngine;

[CreateAssetMenu(fileName = "NewItem", menuName = "Inventory/Item", order = 1)]
public class Item : ScriptableObject
{
	public TypeItem ItemType;
	public string IdItem;
	public int MaxStack;
	public Sprite IconItem;
	[Multiline]
	public string TooltipItem;
	public string NameItem;
	public WeaponData weaponParameters;
}
