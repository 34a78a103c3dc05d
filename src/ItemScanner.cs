/*
 * Flashes a scanner light. A prefab copy is parented here at local position (-251, 32, 0), scaled
 * to 0.8 and destroyed after 0.25 seconds.
 */
using UnityEngine;

public class ItemScanner : MonoBehaviour {

	public GameObject scannerLight;

	public static ItemScanner Instance
	{
		get;
		private set;
	}

	void Start()
	{
		Instance = this;
	}

	public void ShowScannerLight()
	{
		GameObject scanner = Instantiate(scannerLight, new Vector3(-251, 32, 0), Quaternion.identity) as GameObject;
		scanner.transform.localScale = new Vector3(0.8f, 0.8f, 1);
		scanner.name = "ScannerLight";
		scanner.transform.SetParent(this.transform, false);
		Destroy(scanner, 0.25f);
	}
}
