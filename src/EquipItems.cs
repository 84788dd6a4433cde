/*
 * Runs once at start: equips the owner's InvEquipment, added if missing, with one generated item
 * for each resolvable ID in itemIDs, then removes only this component.
 */
using UnityEngine;

/// <summary>
/// Example script that will cycle through all items in the database and equip them all.
/// </summary>

[AddComponentMenu("NGUI/Examples/Equip Items")]
public class EquipItems : MonoBehaviour
{
	public int[] itemIDs;

	void Start ()
	{
		// A null or empty list skips straight to removal.
		if (itemIDs != null && itemIDs.Length > 0)
		{
			InvEquipment eq = GetComponent<InvEquipment>();
			
			if (eq == null)
			{
				eq = gameObject.AddComponent<InvEquipment>();
			}
			
			int qualityCount = 12;

			for (int i = 0, imax = itemIDs.Length; i < imax; ++i)
			{
				int id = itemIDs[i];
				InvBaseItem baseItem = InvDatabase.FindByID(id);
				
				if (baseItem != null)
				{
					InvGameItem item = new InvGameItem(id, baseItem);
					// Random.Range with integers excludes the upper bound, so quality is 0 to 11.
					item.quality = (InvGameItem.Quality) Random.Range(0, qualityCount);
					item.itemLevel = NGUITools.RandomRange(baseItem.minItemLevel, baseItem.maxItemLevel);
					eq.Equip(item);
				}
				else Debug.LogWarning("Can't resolve the item ID of " + id);
			}
		}
		Destroy(this);
	}
}
