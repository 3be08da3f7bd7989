using UnityEngine;

/// <summary>
/// Simple example script that equips a set of items to the object this script is attached to.
/// </summary>

[AddComponentMenu("NGUI/Examples/Equip Items")]
public class EquipItems : MonoBehaviour
{
	public int[] itemIDs;

	void Start ()
	{
		if (itemIDs != null && itemIDs.Length > 0)
		{
			InvEquipment equip = GetComponent<InvEquipment>();
			if (equip == null) equip = gameObject.AddComponent<InvEquipment>();

			// The cast below picks a quality index from 0 to 11, since the upper bound is
			// exclusive.
			int maxItemQuality = 12;

			for (int i = 0, imax = itemIDs.Length; i < imax; ++i)
			{
				int id = itemIDs[i];
				// IDs that cannot be found are logged and skipped, and the remaining items are
				// still equipped.
				InvBaseItem baseItem = InvDatabase.FindByID(id);

				if (baseItem != null)
				{
					InvGameItem gameItem = new InvGameItem(id, baseItem);
					gameItem.quality = (InvGameItem.Quality)Random.Range(0, maxItemQuality);
					gameItem.itemLevel = NGUITools.RandomRange(baseItem.minItemLevel, baseItem.maxItemLevel);
					equip.Equip(gameItem);
				}
				else Debug.LogWarning("Can't resolve the item ID of " + id);
			}
		}
		// Runs only once. The component removes itself after equipping, whether or not any IDs
		// were given.
		Destroy(this);
	}
}
