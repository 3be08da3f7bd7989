using UnityEngine;

/// <summary>
/// Example script showing how to equip a random item.
/// </summary>

[AddComponentMenu("NGUI/Examples/Equip Random Item")]
public class EquipRandomItem : MonoBehaviour
{
	public InvEquipment equipment;

	void OnClick ()
	{
		if (equipment == null) return;

		// Grab the list of available items (can't equip something if we don't know what it is)
		var items = InvDatabase.list[0].items;
		if (items.Count == 0) return;

		int maxItemQuality = 12;

		// The list index is also used as the item ID, so it only matches when IDs in the first
		// database equal their positions.
		int randomID = Random.Range(0, items.Count);
		InvBaseItem baseItem = items[randomID];

		// Create an item
		InvGameItem gameItem = new InvGameItem(randomID, baseItem);
		// The quality index ranges from 0 to 11.
		gameItem.quality = (InvGameItem.Quality)Random.Range(0, maxItemQuality); // Random item quality
		gameItem.itemLevel = NGUITools.RandomRange(baseItem.minItemLevel, baseItem.maxItemLevel); // Random level

		// Equip the item
		equipment.Equip(gameItem);
	}
}
