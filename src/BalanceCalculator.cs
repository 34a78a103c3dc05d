/*
 * Splits a balance greedily into notes of 100, 50, 20, 10 and 1; Start runs it once on 12.5.
 */
using UnityEngine;

public class BalanceCalculator : MonoBehaviour {

	// Use this for initialization
	void Start () {
		GetPointerPosition (12.5);
	}
	
	private void GetPointerPosition(double balance)
	{
		double[] currencyList = new double[]{ 100, 50, 20, 10, 1 };
		double[] temp = new double[50];
		int currentIndex = 0;
		for (int i = 0; i < currencyList.Length; i++) {
			if (currencyList [i] <= balance) {
				temp [currentIndex] = currencyList [i];
				balance -= currencyList [i];
				currentIndex++;
				// Stepping i back retries the same note, so 12.5 yields 10, 1, 1 with 0.5 left,
				// and that remainder goes into the last slot.
				i--;
			}
		}
		if (balance > 0) {
			temp [temp.Length - 1] = balance;
		}
	}
}
