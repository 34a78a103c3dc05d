/*
 * Hides parts of the store racks the player has unlocked. Each unlock is stored in PlayerPrefs
 * under the rack's name with value 1 and restored in Start.
 */
using UnityEngine;

public class RacksHandler : MonoBehaviour {
	public GameObject[] storeRacks;
    public static RacksHandler Instance {  get; private set; }
    void Start() {
        // Instance is set in Start, so it is still null for code that runs earlier, such as other
        // scripts' Awake.
        Instance = this;
       SetupRacks();
    }

    public void RemoveLockFromRack(string rackName) {
        for (int i = 0; i < storeRacks.Length; i++) {
            if (storeRacks[i].gameObject.name == rackName) {
                transform.GetChild(i).gameObject.SetActive(false);
                storeRacks[i].transform.GetChild(0).gameObject.SetActive(false);
                PlayerPrefs.SetInt(rackName, 1);
                PlayerPrefs.Save();
                SetupRacks();
            }
        }
    }
    void UpdateRack(string rackName) {
        switch (rackName) {
            case "meat-rack":
                break;
        }
    }

    public void SetupRacks() {
        string[] rackNames = new string[] { "vegetables-rack","fruits-rack","milk-bottle-rack","cheese-rack","meat-rack","fish-rack","Chocolate-rack",
        "Potato-rack","Bringial-rack","pom-rack","pine-rack","Crossiant-rack","bakery-rack","candy-rack","toy-rack","kitchen-rack","cleaning-rack"};
        for (int i = 0; i < rackNames.Length; i++) {
            if (PlayerPrefs.GetInt(rackNames[i]) == 1) {
                transform.GetChild(i).gameObject.SetActive(false);
                storeRacks[i].transform.GetChild(0).gameObject.SetActive(false);
            }
        }
    }
}
