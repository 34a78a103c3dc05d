/*
 * Serializable item with id, name, price, and cancel and scan flags.
 */
using UnityEngine;

[System.Serializable]
public class Item
{
	public int itemId;
	public string itemName = "item";
	public double itemPrice;
	public bool shouldCancle;
	[HideInInspector]public bool isCancled;
	[HideInInspector]public bool isScanned;
}
