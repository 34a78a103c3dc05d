/*
 * Holds empty lifecycle methods, a click handler and a purchase handler, so it performs no work.
 */
using UnityEngine;
using Soomla.Store;

public class InAppTestingScript : MonoBehaviour {

	// Use this for initialization
	void Awake () {
	
	}
	
	void Start () {
	}

    public void buttonClicked()
    {
    }

    void OnSuccessfulPurchase(string key)
    {
      
    }

}
