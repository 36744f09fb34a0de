using UnityEngine;

/// <summary>
/// This example script will equip a random item when clicked. The item is equipped into a randomized slot.
/// </summary>

[AddComponentMenu("NGUI/Examples/Equip Random Item")]
public class EquipRandomItem : MonoBehaviour
{
	public InvEquipment equipment;

	void OnClick ()
	{
		// Does nothing without an equipment target or when the first database holds no items.
		if (equipment == null) return;

		System.Collections.Generic.List<InvBaseItem> items = InvDatabase.list[0].items;
		if (items.Count == 0) return;

		// Have a random quality
		int maxQuality = 12;

		// Randomize the item
		int index = Random.Range(0, items.Count);
		InvBaseItem template = items[index];
		InvGameItem item = new InvGameItem(index, template);
		// Integer Random.Range excludes 12, giving qualities 0 to 11.
		item.quality = (InvGameItem.Quality)Random.Range(0, maxQuality);
		item.itemLevel = NGUITools.RandomRange(template.minItemLevel, template.maxItemLevel);

		// Equip the item -- the equipment script automatically searches for an appropriate slot
		equipment.Equip(item);
	}
}
