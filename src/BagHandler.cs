/*
 * Handles the bag step of checkout. When the bag appears, its collider is enabled after a delay
 * and a hand hint points at the next drag. When it disappears, the item may be credited and the
 * customer's next item is shown.
 */
using UnityEngine;

public class BagHandler : MonoBehaviour {

	public GameObject _item;
	public GameObject _bag;
	public GameObject _trolly;

	[HideInInspector]
	public bool isBagVisible;

	[HideInInspector]
	public bool shouldShowPointer = true;

	public static BagHandler Instance
	{
		get; private set;
	}

	void Start()
	{
		Instance = this;

		GetComponent<BoxCollider2D> ().enabled = false;
	}

	public void BagVisible()
	{
		isBagVisible = true;
		// The 0.6 s delay keeps the bag from taking drops until EnableBagActivity runs.
		Invoke ("EnableBagActivity", 0.6f);
	}

	void EnableBagActivity()
	{
		
		GetComponent<BoxCollider2D> ().enabled = true;
		// Normal case: the hint goes from the item to the bag while the item is still shown.
		// Otherwise the pointer and auto flags are reset and the hint goes from the bag to the
		// trolley.
		if (isBagVisible && shouldShowPointer && ! GamePlay.Instance.shouldAutoComplete) {
			if (_item.activeInHierarchy) {
				var itemPos = _item.transform.position;
				var bagPos = _bag.transform.position;

				GamePlay.Instance.ShowHandIndicator (itemPos, bagPos);
			}
		} else {
			shouldShowPointer = true;
			GamePlay.Instance.shouldAutoComplete = false;
			GamePlay.Instance.shouldAutoCollect = false;

			var bagPos = _bag.transform.position;
			var tollyPos = _trolly.transform.position;

			GamePlay.Instance.ShowHandIndicator (bagPos, tollyPos);
		}
	}

	public void BagInvisible()
	{
		ItemController.Instance.shouldUpdateCash = false;
		if (isBagVisible) {
			int levelId = GameManager.Instance.GetCurrentLevel ();
			if (levelId > 7) {
				// currentItemId counts from 1, so the item just bagged is at index currentItemId -
				// 1; it is credited only above level 7 and only if not cancelled.
				var item = CustomerController.Instance.item [CustomerController.Instance.currentItemId - 1];
				if (!item.shouldCancle) {
					ItemController.Instance.UpdateCash (GameManager.Instance.levelObj.scorePerItem, true);
				}

			}
			CustomerController.Instance.ShowCustomerItem ();
		}
		isBagVisible = false;
		shouldShowPointer = true;
		GetComponent<BoxCollider2D> ().enabled = false;
	}

	public void UpdateCashItemController()
	{
	}
}
