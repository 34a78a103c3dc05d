/*
 * When a 2D trigger touches this object, both show the same sprite name and the other's first
 * child is active, this object hides and hands the other to PopulateItemForStocking.
 */
using UnityEngine;
using UnityEngine.UI;

public class TriggerOnDrag : MonoBehaviour {
    
	// Use this for initialization
	void Start () {
	}
    
	void OnTriggerEnter2D (Collider2D other)
	{
		string colliderName = other.gameObject.GetComponent<Image>().sprite.name;

		string currentObjectName = gameObject.GetComponent<Image>().sprite.name;

		if (colliderName == currentObjectName && other.gameObject.transform.GetChild(0).gameObject.activeInHierarchy) {
			gameObject.SetActive (false);
			PopulateItemForStocking.Instance.UpdateTheGraphics (other.gameObject);
		}
	}

}
