/*
 * Moves this object with iTween along a path made of customPath's child positions in sibling
 * order, taking 10 seconds.
 */
using UnityEngine;

public class ITweenPathTest : MonoBehaviour {

	public Transform customPath;

	// Use this for initialization
	void Start () {

		Vector3[] pathArray = new Vector3[customPath.transform.childCount];
		for (int i = 0; i < customPath.transform.childCount; i++) 
		{
			pathArray[i] = customPath.transform.GetChild(i).position;
		}

		iTween.MoveTo(this.gameObject, iTween.Hash("path", pathArray, "time", 10));
	}	
}
