/*
 * Spawns note images from one prefab under this object, and removes them all on request.
 */
using UnityEngine;
using UnityEngine.UI;

public class CashDenomination : MonoBehaviour {

	public GameObject note;
	public GameObject note1;
	public GameObject note10;
	public GameObject note20;
	public GameObject note50;
	public static CashDenomination Instance
	{
		get; private set;
	}

	// Use this for initialization
	void Start () {
		Instance = this;
	}

	public void AddDenomination(string noteName, int noteId)
	{
		GameObject noteObj = (GameObject) Instantiate (note, transform.position, Quaternion.identity);
		noteObj.transform.SetParent (transform, false);
		string temp = string.Empty;
		bool isDollar = false;
		// Every dollar note shares the gp_dollar sprite and shows noteId as its label. Other notes
		// load a sprite named after noteName and show no label.
		if (noteName.Contains ("Dollar")) {
			temp = "gp_dollar";
			isDollar = true;
		} else {
			temp = noteName;
		}
		Sprite noteSprite = (Sprite) Resources.Load ("2D/GamePlay/gp_drawer/" + temp, typeof(Sprite));
		noteObj.GetComponent<Image> ().overrideSprite = noteSprite;
		noteObj.GetComponent<Image> ().SetNativeSize ();
		noteObj.transform.localScale = new Vector3 (0.8f, 0.8f, 1);

		Text label = noteObj.transform.GetChild(0).GetComponent<Text> ();
		label.text = string.Empty;
		if (isDollar) {
			label.text = noteId.ToString ();
		}
	}

	public void HideCashDenimination()
	{
		// Destroy is deferred to the end of the frame, so the children stay in place while the
		// loop runs.
		foreach (Transform child in transform) {
			Destroy (child.gameObject);
		}
	}
}
