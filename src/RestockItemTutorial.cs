using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Advertisements;


/// <summary>
/// Tutorial controller for the first restock. Other scripts reach it through Instance.
/// </summary>
public class RestockItemTutorial : MonoBehaviour {
	public static RestockItemTutorial Instance { get; private set; }
	
	public GameObject restockTutorialBg;
	public GameObject TextBg;
	public GameObject TimerHandPointer;
	public Button canRestockBtn;
	public GameObject ItemObject;
	public GameObject BagObject;

	void Start () {
		restockTutorialBg.SetActive (false);
		TextBg.SetActive (false);
		TimerHandPointer.SetActive (false);
	}
	
	void Awake() {
		// Only the first instance becomes Instance. A later copy keeps running but can't be
		// reached through Instance.
		if (Instance == null)
		{
			Instance = this;
		}
	}

	public void StartTutorial(){
		PauseGamePlay ();

		restockTutorialBg.SetActive (true);
		TextBg.SetActive (true);

		(TextBg.transform.GetChild (0)).gameObject.SetActive (false);

		// For the first 4 seconds the restock button and its first child button can't be clicked
		// and don't animate. HideText restores them.
		canRestockBtn.GetComponent<Animation> ().enabled = false;
		canRestockBtn.GetComponent<Button> ().interactable = false;
		canRestockBtn.transform.GetChild (0).GetComponent<Button> ().interactable = false;

		// Invoke calls by method name, so renaming HideText breaks the delay without a compile
		// error.
		Invoke ("HideText",4f);
	}

	void HideText(){
		(TextBg.transform.GetChild (0)).gameObject.SetActive (true);
		(TextBg.transform.GetChild (1)).gameObject.SetActive (false);

		canRestockBtn.GetComponent<Animation> ().enabled = true;
		canRestockBtn.GetComponent<Button> ().interactable = true;
		canRestockBtn.transform.GetChild (0).GetComponent<Button> ().interactable = true;
	}

	//This is at the time pf restocking an item after showing the dialog and on DONT WAIT button
	public void PauseGamePlay(){
		ItemObject.GetComponent <Animator> ().enabled = false;

		// Moves the item 65 units left. ResumeGamePlay moves it 65 back, so each pause needs
		// exactly one resume or the item drifts.
		ItemObject.transform.localPosition = new Vector2 (ItemObject.transform.localPosition.x-65, ItemObject.transform.localPosition.y);
		// ResumeGamePlay checks the same condition, so the bag animator is re-enabled only if it
		// was stopped here.
		if (GamePlayHeader.Instance.powerUpUsed && BagObject.activeInHierarchy) {
			BagObject.GetComponent <Animator> ().enabled = false;
		}
		GameManager.GameStateEnum = GameManager.GameState.Paused;
	}

	//This is on restock items and on SKIP button
	public void ResumeGamePlay(){
		Instance.restockTutorialBg.SetActive (false);
		ItemObject.transform.localPosition = new Vector2 (ItemObject.transform.localPosition.x+65, ItemObject.transform.localPosition.y);
		GameManager.GameStateEnum = GameManager.GameState.Running;
		if (GamePlayHeader.Instance.powerUpUsed && BagObject.activeInHierarchy) {
			BagObject.GetComponent <Animator> ().enabled = true;
		}
		//Important for animation to play only when the item is restocked
		Invoke("PlayRestockItemAnim",0.3f);
	}

	public void PlayRestockItemAnim(){
		ItemObject.GetComponent <Animator> ().enabled = true;
	}

	//This is after playing restock animation and customer picks an item
	public void StartTime(){
		if (GamePlayHeader.Instance.powerUpUsed) {
			BagObject.GetComponent <Animator> ().enabled = false;
			Time.timeScale = 1;
		}
		// ShowHandPointer runs 6 seconds later and is also called by name.
		Invoke ("ShowHandPointer", 6f);
	}

	//This is at the end of rest of the story line
	public void ShowHandPointer(){
		TextBg.SetActive (false);
		TimerHandPointer.SetActive (true);
	}

	//For Tutorial Last Step on Timer Image click
	public void HideHandPointer(){
		TimerHandPointer.transform.GetChild (0).gameObject.SetActive (false);
	}
}
