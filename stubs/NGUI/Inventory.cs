// Stand-in for the inventory of NGUI's examples, which EquipItems and EquipRandomItem use: base items in
// databases found by id, game items made from them, and equipment with one item a slot. A small working
// replacement written for this project; not NGUI's code.
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public class InvBaseItem
{
	public enum Slot { None, Weapon, Shield, Body, Boots }

	public int id;
	public string name;
	public Slot slot;
	public int minItemLevel = 1;
	public int maxItemLevel = 1;
}

public class InvGameItem
{
	/// <summary>Twelve grades, worst first.</summary>
	public enum Quality { Junk, Poor, Plain, Common, Fine, Good, Great, Rare, Superb, Heroic, Mythic, Unique }

	public readonly int id;
	public readonly InvBaseItem baseItem;
	public Quality quality;
	public int itemLevel;

	public InvGameItem(int id, InvBaseItem baseItem)
	{
		this.id = id;
		this.baseItem = baseItem;
	}
}

public class InvDatabase : MonoBehaviour
{
	public List<InvBaseItem> items = new List<InvBaseItem>();

	/// <summary>The databases in the scene.</summary>
	public static InvDatabase[] list { get { return FindObjectsOfType<InvDatabase>(); } }

	/// <summary>The base item with that id in any database of the scene, or null.</summary>
	public static InvBaseItem FindByID(int id)
	{
		return list.SelectMany(database => database.items).FirstOrDefault(item => item.id == id);
	}
}

public class InvEquipment : MonoBehaviour
{
	readonly InvGameItem[] slots = new InvGameItem[System.Enum.GetValues(typeof(InvBaseItem.Slot)).Length];

	/// <summary>What is equipped, in slot order.</summary>
	public IEnumerable<InvGameItem> equippedItems { get { return slots.Where(item => item != null); } }

	/// <summary>Puts the item in its base item's slot and gives back what was there.</summary>
	public InvGameItem Equip(InvGameItem item)
	{
		int slot = (int)item.baseItem.slot;
		InvGameItem previous = slots[slot];
		slots[slot] = item;
		return previous;
	}
}
