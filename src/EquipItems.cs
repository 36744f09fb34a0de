using UnityEngine;

/// <summary>
/// Example script showing how to dynamically equip items you created.
/// </summary>

[AddComponentMenu("NGUI/Examples/Equip Items")]
public class EquipItems : MonoBehaviour
{
	// Item IDs that can be equipped. In order from the top slot to the bottom one.
	public int[] itemIDs;

	/// <summary>
	/// Equips each listed ID once, then removes this component so it never runs again.
	/// </summary>
	void Start ()
	{
		if (itemIDs != null && itemIDs.Length > 0)
		{
			InvEquipment eq = GetComponent<InvEquipment>();
	
			// InvEquipment is added when missing, so the items always have somewhere to go.
			if (eq == null)
				eq = gameObject.AddComponent<InvEquipment>();
	
			// Integer Random.Range excludes its upper bound, so quality runs 0 to 11.
			int maxQuality = 12;
	
			// Go through all item IDs
			for (int i = 0, imax = itemIDs.Length; i < imax; ++i)
			{
				int id = itemIDs[i];
				InvBaseItem template = InvDatabase.FindByID(id);
	
				if (template != null)
				{
					// Create this item
					InvGameItem item = new InvGameItem(id, template);
	
					// Have a random quality
					item.quality = (InvGameItem.Quality)Random.Range(0, maxQuality);
	
					// Have a random item level
					item.itemLevel = NGUITools.RandomRange(template.minItemLevel, template.maxItemLevel);
	
					// Equip this item
					eq.Equip(item);
				}
				else Debug.LogWarning("Can't resolve the item ID of " + id);
			}
		}

		// Remove this script as we're done with it
		Destroy(this);
	}
}
