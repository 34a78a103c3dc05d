/*
 * Highlights the shelf for a newly unlocked item, and opens its store dialog when that shelf is
 * tapped.
 */
using UnityEngine;
using UnityEngine.UI;

public class ItemsStore : MonoBehaviour
{
	public static ItemsStore Instance
	{
		get;
		private set;
	}
	
	public Image unlockedItemIndicator;
	public GameObject[] storeItemIndicator;
	int currentIndex;
	string requestedShelve = string.Empty;

	void Start()
	{
		Instance = this;

		unlockedItemIndicator.gameObject.SetActive(false);
	}

	public void IndicateNewUnlockedItem(string itemName)
	{
		requestedShelve = itemName;
		// Indicators are matched by tag, and the first match is shown and remembered. With no
		// match, currentIndex keeps its previous value.
		for (int i = 0; i < storeItemIndicator.Length; i++) 
		{
			if(itemName == storeItemIndicator[i].tag)
			{
				storeItemIndicator[i].SetActive(true);
				currentIndex = i;
				break;
			}
		}
	}

	public void ShelveMenuHandler(Button button)
	{
	
		// Only the shelf whose button name equals the requested item reacts to a tap.
		if (button.name == requestedShelve)
		{
			storeItemIndicator[currentIndex].SetActive(false);
			StoreDialog.Instance.ActivateStoreDialogue(true, button.name);
	}
}
}
