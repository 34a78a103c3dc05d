/*
 * Shows or hides the card machine. Activating it also plays a sound, opens dialog 7 and, while the
 * CreditCardTutorial preference is 0 (the default when unset), starts the card tutorial.
 */
using UnityEngine;

public class CardHandler : MonoBehaviour {

	public GameObject cardMachine;
	public static CardHandler Instance
	{
		get; private set;
	}

	void Start()
	{
		Instance = this;
		cardMachine.SetActive (false);
	}

	public void ActivateMachine()
	{
		cardMachine.SetActive (true);
		SoundsManager.Instance.PlaySound (SoundsManager.GameSounds.HelpDialog_SFX);
		GamePlay.Instance.ShowDialog (7);
		if (PlayerPrefs.GetInt ("CreditCardTutorial") == 0) {
			CreditCardTutorialHandler.Instance.SetTutorialPoints ();
		}
	}

	public void DeactivateMachine()
	{
		cardMachine.SetActive (false);
		Destroy (GameObject.Find ("CreditCard"));
	}
}
