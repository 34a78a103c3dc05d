/*
 * Guides a tutorial by moving a tap pointer onto scene objects named in a fixed sequence, one step
 * per ShowHelpForTutorial call, and checks a tapped name against the current step.
 */
using UnityEngine;

public class UserManual : MonoBehaviour {

	public GameObject tapPointer;
	private string[] tutorialPoints;
	public int currentIndex = 0;
	private string currentPoint = string.Empty;
	
	public static UserManual Instance {get;private set;}

	void Start () 
	{
		Instance = this;
		// Names are found with GameObject.Find, so each must match an active scene object, or
		// AnimateAtPoint throws.
		tutorialPoints = new string[] {"7", "Point", "5", "Plus", "2", "0", "Plus", "Minus", "2", "0", "Total", "CashReceived", "1", "0", "Total"};
		HideHelp ();
	}

	//Method to show the UserGuide in the begining of the game play
	public void ShowHelpForTutorial()
	{
		tapPointer.SetActive (true);
		// Throws once currentIndex reaches 15, the array length.
		currentPoint = tutorialPoints [currentIndex];
		AnimateAtPoint (currentPoint);
		currentIndex++;
	}

	public void AnimateAtPoint(string point)
	{
		Transform pointerObject = GameObject.Find (point).transform; 
		tapPointer.transform.position = pointerObject.position;
		tapPointer.SetActive (true);
	}

	public bool IsValidEntry(string clickedPointer)
	{
		bool validityCheck = false;
		if (clickedPointer == currentPoint) 
		{
			validityCheck = true;
		}
		return validityCheck;
	}

	public void ShowNextTap(bool shouldContinue)
	{
		if (shouldContinue)
		{
			ShowHelpForTutorial();
		}
		else
		{
			HideHelp();
		}
	}

	public void HideHelp()
	{
		tapPointer.SetActive (false);
	}
}
