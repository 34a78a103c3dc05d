/*
 * At Start, adds two copies of note as children, keeping their local transform values.
 */
using UnityEngine;

public class NotesGrid : MonoBehaviour {
	public GameObject note;
	void Start () 
	{
		for (int i = 0; i < 2; i++) 
		{	
			GameObject temp = Instantiate (note, note.transform.position, Quaternion.identity) as GameObject;
			temp.transform.SetParent (this.transform, false);
		}
	}

	void Update () 
	{
		
	}
}
