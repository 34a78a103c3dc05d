/*
 * Keeps the first instance as a singleton that survives scene loads, and destroys the GameObject
 * of any later copy in Start.
 */
using UnityEngine;

public class TestScriptForInstance : MonoBehaviour {

	public static TestScriptForInstance Instance {get;private set;}

	void Start () 
	{
		if (Instance == null)
		{
			Instance = GetComponent<TestScriptForInstance>();
			DontDestroyOnLoad(this.gameObject);
		} 
		else if (Instance != GetComponent<TestScriptForInstance>())
		{
			Destroy(this.gameObject);
		}
	}
}
