/*
 * Item slot bound to one equipment slot: it reads and swaps the item through the equipment, or
 * returns the offered item unchanged when no equipment is set.
 */
using UnityEngine;

/// <summary>
/// Equipment slot, linked to the character equipment.
/// </summary>

[AddComponentMenu("NGUI/Examples/UI Equipment Slot")]
public class UIEquipmentSlot : UIItemSlot
{
	public InvEquipment equipment;
	public InvBaseItem.Slot slot;

	protected override InvGameItem observedItem { get { return (equipment != null) ? equipment.GetItem(slot) : null; } }

	protected override InvGameItem Replace (InvGameItem item)
	{
		return (equipment != null) ? equipment.Replace(slot, item) : item;
	}
}
