/*
 * Keypad of the card machine. Taps build an amount in text fields and digit lists. OK parses the
 * lists and checks the amount against the level's total price; on success it ejects the card and
 * spawns the card container and receipt. While the CreditCardTutorial preference is 0, a tap
 * counts only if the tutorial handler accepts it, and an accepted OK marks the tutorial done.
 * Every OK ends in ClearData, which resets the entry state that SaveItemData relies on.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;

public class CardMachine : MonoBehaviour {

	public GameObject cardReceipt;
	public Transform cardReceiptPos;
	public GameObject cardReceiptContainer;
	public GameObject cardContainer;
	public Transform cardContainerPos;

	/// <summary>
	/// Digits typed before the dot, stored as one-character strings.
	/// </summary>
	ArrayList realValues;
	/// <summary>
	/// Digits typed after the dot.
	/// </summary>
	ArrayList imaginaryValues;
	public Text realValueText;
	public Text imaginaryValueText;
	public Text dotText;
	public Text incorrectAmountText;
	int realVlaueMulFact = 10;
	double imgnVlaueDivFact = 10;
	/// <summary>
	/// Running whole part built by SaveItemData; it must be 0 before a parse starts, which
	/// ClearData ensures.
	/// </summary>
	int oldRealDigit;
	double currentTotal;
	bool isPointPressed;
		
	void Start()
	{
		realValues = new ArrayList ();
		imaginaryValues = new ArrayList ();
	}

	public void CardMachineMenu(Button button)
	{
		SoundsManager.Instance.PlaySound (SoundsManager.GameSounds.TouchPad_SFX);
		if (PlayerPrefs.GetInt ("CreditCardTutorial") == 0) {
			// Button names are OkCr, DotCr, or start with the digit the button types.
			switch (button.name) {

			case "OkCr":
				if (CreditCardTutorialHandler.Instance.IsValidEntryCreditCardTutorial (button.name)) {
					CreditCardTutorialHandler.Instance.ShowNextTapCreditCardTutorial (false);
					PlayerPrefs.SetInt ("CreditCardTutorial", 1);
					PlayerPrefs.Save ();
					SaveItemData ();
					EnteredAmountValidation (currentTotal);	
					GamePlay.Instance.HideDialog ();
				}
				break;

			case "DotCr":
				if (CreditCardTutorialHandler.Instance.IsValidEntryCreditCardTutorial (button.name)) {
					CreditCardTutorialHandler.Instance.ShowNextTapCreditCardTutorial (true);
					isPointPressed = true;
					dotText.text = ".";
				}
				break;

			default:
				if (CreditCardTutorialHandler.Instance.IsValidEntryCreditCardTutorial (button.name)) {
					if (isPointPressed) {
						// At most 2 digits are kept after the dot and 3 before it; further taps
						// are ignored.
						if (imaginaryValueText.text.Length < 2) {
							var value = button.name.Substring (0, 1);
							imaginaryValues.Add (value);
							imaginaryValueText.text += value;
						}
					} else {
						if (realValueText.text.Length < 3) {
							var value = button.name.Substring (0, 1);
							realValues.Add (value);									
							realValueText.text += value;
						}
					}
					// Advances the tutorial on every accepted digit tap, even one ignored because
					// the field is full.
					CreditCardTutorialHandler.Instance.ShowNextTapCreditCardTutorial (true);
				}
				break;

			}
		} else {
			switch (button.name) {

			case "OkCr":
				SaveItemData ();
				EnteredAmountValidation (currentTotal);	
				GamePlay.Instance.HideDialog ();
				break;

			case "DotCr":
				isPointPressed = true;
				dotText.text = ".";
				break;

			default:
				if (isPointPressed) {
					if (imaginaryValueText.text.Length < 2) {
						var value = button.name.Substring (0, 1);
						imaginaryValues.Add (value);
						imaginaryValueText.text += value;
					}
				} else {
					if (realValueText.text.Length < 3) {
						var value = button.name.Substring (0, 1);
						realValues.Add (value);									
						realValueText.text += value;
					}
				}
				break;
			}
		}
	}

	/// <summary>
	/// Turns the lists into currentTotal. Digits 1, 2, 5 build 1, 12, 125, and fraction digits 5, 0
	/// add 0.5 + 0.0, giving 125.5.
	/// </summary>
	void SaveItemData()
	{
		int realValue = 0;
		double imgValue =0;
		for (int i = 0; i < realValues.Count; i++) {
			string x = realValues [i].ToString ();
			int num = int.Parse (x);
			realValue = num; 
			realValue = (oldRealDigit * 10) + realValue;
			oldRealDigit = realValue;		
			realVlaueMulFact = realVlaueMulFact * 10;
		}
		if (isPointPressed) {
			isPointPressed = false;
			for (int i = 0; i < imaginaryValues.Count; i++) {
				string num = imaginaryValues [i].ToString ();
				double conVal = double.Parse (num);
				// Each later fraction digit is weighted ten times less: 0.1, then 0.01.
				imgValue += conVal / imgnVlaueDivFact;
				imgnVlaueDivFact = imgnVlaueDivFact * 10;
			}
		}

		currentTotal = realValue + imgValue;
	}

	void EnteredAmountValidation(double amount)
	{
		// Checked in whole cents, as the till checks its entries.
		if (CashManager.Instance.ValidateEntry(amount, GameManager.Instance.allItemsPrice)) {
			incorrectAmountText.text = string.Empty;
			ClearData ();
			gameObject.SetActive (false);
			// The card, container and receipt are found or named under fixed names that other
			// scripts look up.
			GameObject card = GameObject.Find ("CreditCard");
			card.GetComponent<Animator> ().enabled = true;
			card.GetComponent <Animator> ().Play ("anim_card_eject");

			GameObject cards = (GameObject) Instantiate (cardContainer, cardContainerPos.position, Quaternion.identity);
			cards.name = "CardContainer";
			// The position is set before parenting with worldPositionStays false, so (232, 186)
			// becomes the local position under CardHandler.
			cards.transform.position = new Vector3 (232, 186);
			cards.transform.SetParent (GameObject.Find ("CardHandler").transform, false);
			ActivateReceipt ();
		
			CashManager.CashManagerStatesEnum = CashManager.CashManagerStates.None;
			CashManager.Instance.ClearData ();
			CashManager.Instance.ResetCalculator ();
			CashManager.Instance.ResetDataWindow ();

			// Marks the payment as made by card after the cash state has been reset.
			CashManager.Instance.isPaidByCard = true;

		} else {
			incorrectAmountText.text = "Enter correct amount!";
			ClearData ();
		}
	}
	void ClearData()
	{
		isPointPressed = false;
		realValues.Clear();
		imaginaryValues.Clear();
		realValueText.text = string.Empty;
		dotText.text = string.Empty;
		imaginaryValueText.text = string.Empty;
		realVlaueMulFact = 10;
		imgnVlaueDivFact = 10;
		oldRealDigit = 0;
		currentTotal = 0;
	}

	void ActivateReceipt()
	{
		// SetParent keeps local coordinates, so the receipt lands at the container's local origin.
		GameObject cardR = (GameObject) Instantiate (cardReceipt, new Vector3 (0, 0, 0), Quaternion.identity);
		cardR.name = "CardReceipt";

		cardR.transform.SetParent (cardReceiptContainer.transform, false);
	}
}
