using UnityEngine;
using UnityEngine.UI;
using System.Collections;

public class CashCalculator : MonoBehaviour {

	public Text rvText;
	public Text ivText;
	ArrayList realValues;
	ArrayList imaginaryValues;
	int realVlaueMulFact = 10;
	double imgnVlaueDivFact = 10;


	bool isPointPressed;
	double allItemsPrice;

	void Start()
	{
		realValues = new ArrayList ();
		imaginaryValues = new ArrayList ();
	}

	public void CalculationMenu(Button button)
	{
		switch (button.name) {

		case "Clear":
			rvText.text = string.Empty;
			ivText.text = string.Empty;
			break;

		case "Enter":
			ShowDigits ();
			break;

		case "Plus":
			break;

		case "Minus":
			break;

		case "Point":
			isPointPressed = true;
			break;

		default:
			if (isPointPressed) {
				if (ivText.text.Length < 2) {
					imaginaryValues.Add (button.name);
					ivText.text += button.name;
				}
			} else {
				// At most 2 digits before the point and 2 after.
				if (rvText.text.Length < 2) {
					realValues.Add (button.name);
					rvText.text += button.name;
				}
			}
			break;
		}
	}

	void ShowDigits()
	{
		int realValue = 0;
		double imgValue =0;
		for (int i = 0; i < realValues.Count; i++) {
			string x = realValues [i].ToString ();
			// The first digit is weighted 10 and the next 1, so 4 then 7 gives 47; a single digit
			// 4 counts as 40.
			int num = (int.Parse (x) * realVlaueMulFact);
			realValue += num; 
			realVlaueMulFact = realVlaueMulFact / 10;
		}
		if (isPointPressed) {
			for (int i = 0; i < imaginaryValues.Count; i++) {
				string num = imaginaryValues [i].ToString ();
				double conVal = double.Parse (num); 
				imgValue += conVal / imgnVlaueDivFact;
				imgnVlaueDivFact = imgnVlaueDivFact * 10;
			}
		}
		allItemsPrice = realValue + imgValue;
		// The factors are never reset, so a second Enter uses the factors left by the first.
		gameObject.SetActive (false);
	}
}
