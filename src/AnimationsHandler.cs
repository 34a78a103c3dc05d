/*
 * Reacts to named steps in the card and dialog animations: it plays sounds, pauses the game, shows
 * tutorial help and turns the card receipt from an animated object into a draggable one. Objects
 * are looked up by exact name ("CardReceipt", "CardContainer", "ItemReceipt",
 * "CashReceiver(Clone)"), so each must exist under that name when its handler runs. Instance is
 * set in Start, so other scripts can reach it only after that.
 */
using UnityEngine;
using UnityEngine.UI;


public class AnimationsHandler : MonoBehaviour {

	/// <summary>
	/// Counts qualifying calls to CustomerTutorialHelp and is compared against tutorialLocations to
	/// decide when help appears.
	/// </summary>
	public int currentDialogId;
	/// <summary>
	/// Dialog ids at which the level 1 tutorial shows help; they are stored as strings and parsed
	/// on every check.
	/// </summary>
	string[] tutorialLocations = new string[] { "0", "1", "2" };

	public static AnimationsHandler Instance
	{
		get; private set;
	}


	public void CardInserted()
	{
		CardHandler.Instance.ActivateMachine ();

    }

	void Start()
	{
		Instance = this;
	}
	/// <summary>
	/// Stops this object's animation and raycasts, and moves it under CardReceipt. It then makes
	/// the receipt's first child its drag return point and points the hand hint from the receipt to
	/// the card container.
	/// </summary>
	public void CardEjected()
	{
		gameObject.GetComponent<Animator> ().enabled = false;
		gameObject.GetComponent<Image> ().raycastTarget = false;
		gameObject.transform.parent = GameObject.Find ("CardReceipt").transform;
		RectTransform child = GameObject.Find ("CardReceipt").transform.GetChild (0).gameObject.GetComponent<RectTransform> ();
		gameObject.GetComponent<IEventSystemItemDrag>()._CustomStartPosition = child;

		Vector3 child1Pos = GameObject.Find ("CardReceipt").transform.position;
		Vector3 child2Pos = GameObject.Find ("CardContainer").transform.position;

		GamePlay.Instance.ShowHandIndicator (child1Pos, child2Pos);
	}
	public void CardReceiptAppeared()
	{
		// The Animator is destroyed so it no longer drives the transform. Each drag component is
		// added only if it is missing, so repeated calls don't stack duplicates.
		Destroy (gameObject.GetComponent <Animator> ());
		if (gameObject.GetComponent<BoxCollider2D> () == null) {
			gameObject.AddComponent<BoxCollider2D> ();
			gameObject.GetComponent <BoxCollider2D> ().isTrigger = true;
		}
		if (gameObject.GetComponent<Rigidbody2D> () == null) {
			gameObject.AddComponent<Rigidbody2D> ();
			gameObject.GetComponent<Rigidbody2D> ().isKinematic = true;
			// The body is kinematic and fully frozen, so the object moves only by dragging. When
			// released, it returns to the cash manager's receipt origin at speed 8.
			gameObject.GetComponent<Rigidbody2D> ().constraints = RigidbodyConstraints2D.FreezeRotation | RigidbodyConstraints2D.FreezePositionX | RigidbodyConstraints2D.FreezePositionY;
		}
		if (gameObject.GetComponent<DragAndDrop> () == null) {
			gameObject.AddComponent<DragAndDrop> ();
		}
		if (gameObject.GetComponent<IEventSystemItemDrag> () == null) {
			gameObject.AddComponent<IEventSystemItemDrag> ();
			gameObject.GetComponent<IEventSystemItemDrag> ().ReturnToOrigin = true;
			gameObject.GetComponent<IEventSystemItemDrag> ().MoveBackSpeed = 8f;
			gameObject.GetComponent<IEventSystemItemDrag> ()._CustomStartPosition = CashManager.Instance._cardReceiptOriginPos;
		}
	}
	

	public void EndAnimation(string animName)
	{
		switch (animName)
		{
		case "LevelObjective":
			// Pauses the game by stopping scaled time once the level objective animation ends.
			Time.timeScale = 0;
			break;
			case "DialogAppeared":
			CustomerTutorialHelp ();
			break;

			case "CashReceipt":
			var itemReceiptPos = GameObject.Find ("ItemReceipt").transform.position;
			var drumPos =  GameObject.Find ("CashReceiver(Clone)").transform.position;
			GamePlay.Instance.ShowHandIndicator (itemReceiptPos, drumPos);
			break;
		}
	}

	public void CustomerTutorialHelp()
	{
		// Runs only on level 1 while the daily bonus is deactivated. For example, with
		// currentDialogId at 0, 1 or 2 help is shown, and from 3 on it is not. The id advances on
		// every qualifying call, whether or not help was shown.
		if (GameManager.Instance.GetCurrentLevel () == 1 && DailyBonusHandler.Instance.GetDailyBonusStatus () == (int)DailyBonusHandler.DailyBonusState.DeActivate) {
			for (int i = 0; i < tutorialLocations.Length; i++) {
				if (currentDialogId == int.Parse (tutorialLocations [i])) {
					UserManual.Instance.ShowHelpForTutorial ();
					break;
				}
			}
			currentDialogId++;
		}
	}

	public void StartAnimation(string anim)
	{
		switch (anim)
		{

		case "ShowDialog" :
			SoundsManager.Instance.PlaySound (SoundsManager.GameSounds.ShowDialog_SFX);
			break;

		case "ShowCustomer":
			SoundsManager.Instance.PlaySound (SoundsManager.GameSounds.AriveCustomer_SFX);
			break;

		case "HelpDialog":
			SoundsManager.Instance.PlaySound (SoundsManager.GameSounds.ShowDialog_SFX);
			break;

		// This animation plays no sound.
		case "TrollyArriving":
			break;
		}
	}
}
