/*
 * Guides a card-entry tutorial by moving a tap pointer onto keypad objects found by name, one step
 * per call. SetTutorialPoints builds the step names from the digits of the price and shows the
 * first one. Each later ShowNextTapCreditCardTutorial(true) advances a step.
 * IsValidEntryCreditCardTutorial compares a tapped name with the step currently shown.
 */
using UnityEngine;

public class CreditCardTutorialHandler : MonoBehaviour 
{	
	public static CreditCardTutorialHandler Instance {get;private set;}

	public GameObject tapPointer;
	string currentPoint = string.Empty;
	private string[] tutorialPoints;
	private int currentIndex;
	/// <summary>
	/// Keeps the first instance across scene loads and destroys later duplicates.
	/// </summary>
	void Start () 
	{
		if (Instance == null)
		{
			Instance = this;
			DontDestroyOnLoad(gameObject);
		}
		else if (Instance != this)
			Destroy(gameObject);
		
		tutorialPoints = new string[] {"5Cr", "8Cr", "DotCr", "5Cr", "OkCr"};
		HideHelpCreditCardTutorial();

	}
	
	public void SetTutorialPoints()
	{
		// Each tutorial starts from its first tap, however far an earlier one got.
		currentIndex = 0;
		string value = GameManager.Instance.allItemsPrice.ToString();
		double cents = double.Parse(value)%1;
		
		// For a price of 58.5 the steps become 5Cr, 8Cr, DotCr, 5Cr and then the preset OkCr. For
		// 58 the third step is OkCr.
		tutorialPoints[0] = value.Substring(0, 1) + "Cr";
		tutorialPoints[1] = value.Substring(1, 1) + "Cr";
		if (cents > 0) 
		{
			tutorialPoints[3] = value.Substring(3, 1) + "Cr";
			tutorialPoints[2] = "DotCr";
		} 
		else 
		{
			tutorialPoints[2] = "OkCr";
		}
		ShowNextTapCreditCardTutorial(true);
	}

	public void ShowHelpForCreditCardTutorial()
	{
		tapPointer.SetActive(true);
		
		currentPoint = tutorialPoints[currentIndex];
		AnimateAtPointCreditCardTutorial(currentPoint);

		// Advances only after the pointer is placed; SetTutorialPoints starts it again at 0.
		currentIndex++;
	}
	
	public void AnimateAtPointCreditCardTutorial(string point)
	{
		// GameObject.Find sees only active objects, so the named key must be active when this
		// runs.
		Transform t = GameObject.Find(point).transform;
		
		tapPointer.transform.position = t.position;
		
		tapPointer.SetActive(true);
	}

	public bool IsValidEntryCreditCardTutorial(string clickedPointer)
	{
		bool shouldNext = false;
		if (clickedPointer == currentPoint)
		{
			shouldNext = true;
		}
		return shouldNext;
	}
	
	public void ShowNextTapCreditCardTutorial(bool shouldContinue)
	{
		if (shouldContinue)
		{
			ShowHelpForCreditCardTutorial();
		} 
		else 
		{
			HideHelpCreditCardTutorial();
		}
	}
	public void HideHelpCreditCardTutorial()
	{
		tapPointer.SetActive(false);
	}
}
