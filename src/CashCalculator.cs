/*
 * Calculator pad that collects up to two digits on each side of the point as strings. On Enter it
 * combines them into a price and hides itself.
 */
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
		// Buttons are matched by name; any name not listed here is taken as a digit and appended
		// as is.
		switch (button.name) {

		// Clear empties the fields and lists but leaves the factors, which ShowDigits resets on
		// its own.
		case "Clear":
			rvText.text = string.Empty;
			ivText.text = string.Empty;
			realValues.Clear ();
			imaginaryValues.Clear ();
			isPointPressed = false;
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
		// Each Enter starts its factors afresh: the first digit is weighted by how many there are,
		// so 4 then 7 gives 47 and a single 4 gives 4.
		realVlaueMulFact = (int)Mathf.Pow (10, realValues.Count - 1);
		imgnVlaueDivFact = 10;
		for (int i = 0; i < realValues.Count; i++) {
			string x = realValues [i].ToString ();
			int num = (int.Parse (x) * realVlaueMulFact);
			realValue += num; 
			realVlaueMulFact = realVlaueMulFact / 10;
		}
		// Fraction digits count only after Point is pressed: 4, 7, Point, 5 gives 47.5.
		if (isPointPressed) {
			for (int i = 0; i < imaginaryValues.Count; i++) {
				string num = imaginaryValues [i].ToString ();
				double conVal = double.Parse (num); 
				imgValue += conVal / imgnVlaueDivFact;
				imgnVlaueDivFact = imgnVlaueDivFact * 10;
			}
		}
		allItemsPrice = realValue + imgValue;
		gameObject.SetActive (false);
	}
}
