/*
 * Starts an asynchronous scene load by build index or by name. Once a load is under way, each
 * frame it copies the load's progress into a fill bar, shows a chosen object and passes the same
 * fill value to a mover.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using System.Collections;
using UnityEngine.UI;

public class SceneLoader : MonoBehaviour {

	public Image _ProgressBar;
	public LocalMoveScript lms;

	public string loadedLevelName = string.Empty;
	AsyncOperation async;

	public GameObject _objectToActivate;

	private void LoadedLevelName( string m_Level){
		loadedLevelName = m_Level;
	}

	public void Load(int level){
		async = SceneManager.LoadSceneAsync(level);
	}

	public void Load(string level){
		async = SceneManager.LoadSceneAsync(level);
	}


	/// <summary>
	/// Only this overload records the requested name in loadedLevelName; the index overload leaves
	/// the name as it was.
	/// </summary>
	public void LoadLevel(string m_Level){
		LoadedLevelName (m_Level);
		Load(m_Level);
	}

	public void LoadLevel(int m_Level){
		Load (m_Level);
	}

	IEnumerator LoadALevel(string levelName){
		async  = SceneManager.LoadSceneAsync(levelName);
		yield return async;
	}

	IEnumerator LoadALevel(int levelNumber){
		async  = SceneManager.LoadSceneAsync(levelNumber);
		yield return async;
	}


	void Update(){
		if (async != null) {
			
			_ProgressBar.fillAmount = async.progress;
			_objectToActivate.SetActive (true);
			lms.move (_ProgressBar.fillAmount);
		}
	}
		
}
