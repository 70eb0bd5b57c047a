/*
 * Holds the player's items as a list of name strings. add shows a HUD message and allows
 * duplicates, remove drops one matching entry, and has tests membership.
 */
using System;
using System.Collections.Generic;

[Serializable]
public class PlayerInventory{
	public List<string> m_Inventory;

	public void add(string item){
		HUD.INSTANCE.SetItemFoundText ("You have Found : \"" + item + "\".It has been added to your inventory.");
		m_Inventory.Add (item);
	}

	public void remove(string item){
		m_Inventory.Remove (item);
	}

	public bool has(string item){
		return m_Inventory.Contains (item);
	}
}
