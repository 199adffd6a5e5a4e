/*
 * Editor-creatable asset holding a list of items, each with a name, ID and price.
 */
using UnityEngine;
using System.Collections.Generic;

[CreateAssetMenu(fileName = "Item Database", menuName = "Item_Database")]
public class Item_Database : ScriptableObject {

	public List<Item_info> Items= new List<Item_info>();
	[System.Serializable]
	public class Item_info
	{
		public string name;
		public int ID;
		public int price;
	}
}
