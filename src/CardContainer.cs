/*
 * Tracks which slips (CreditCard, CardReceipt, ItemReceipt) are children of this object, matching
 * them by child name. Flags set by a scan persist between calls; CardPlacedCheck clears the two
 * card flags.
 */
using UnityEngine;

public class CardContainer : MonoBehaviour {

	public static CardContainer Instance
	{
		get; private set;
	}

	public bool isCardPlaced;
	public bool isCardReceiptPlaced;
	public bool shouldItemReceiptPlace;
	public bool isItemReceiptPlaced;

	void Start()
	{
		Instance = this;
	}

	public void CardPlacedCheck()
	{
		// If neither card flag is set yet, a scan runs, and when it finds all three slips the item
		// receipt is marked placed. Otherwise the card flags are cleared and an item receipt is
		// requested.
		if (!isCardPlaced && !isCardReceiptPlaced) {
			if(shouldGanarateItemReceipt())
			{
                for (var i = 0; i < transform.childCount; i++)
                {
                    if (transform.GetChild(i).name == "ItemReceipt")
                    {
                        isItemReceiptPlaced = true;
                    }
                }
            }
		} else {
			isCardPlaced = false;
			isCardReceiptPlaced = false;
			shouldItemReceiptPlace = true;
		}
	}

	public bool shouldGanarateItemReceipt()
	{
		bool shouldGanarate = false;
		for (var i = 0; i < transform.childCount; i++) {
			if (transform.GetChild (i).name == "CreditCard") {
				isCardPlaced = true;
			}
			if (transform.GetChild (i).name == "CardReceipt") {
				isCardReceiptPlaced = true;
			}

			if (transform.GetChild (i).name == "ItemReceipt") {
				isItemReceiptPlaced = true;
			}
		}

		// True only when all three slips have been seen, in this scan or an earlier one.
		if (isCardPlaced && isCardReceiptPlaced && isItemReceiptPlaced) {
			shouldGanarate = true;
		}

		return shouldGanarate;
	}

}
