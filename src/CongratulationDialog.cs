/*
 * Shows an unlocked item's sprite at native size. When its menu button runs, it either closes the
 * dialog and resumes gameplay in the current scene, if the store came from machine selection, or
 * loads the LevelSelection scene.
 */
using UnityEngine;
using UnityEngine.UI;

public class CongratulationDialog : MonoBehaviour 
{
	public static CongratulationDialog Instance {get;private set;}
	public SceneLoader _sceneLoaderObj;
	public Image unlockedItemSprite;
	public bool backFromLevelSelection;
	private string itemName;

	void Start () {
		Instance = this;
	}
	public void SetUnlockedItem(Sprite itemSpr,string _itemName)
	{
		itemName=_itemName;
		unlockedItemSprite.overrideSprite = itemSpr;
		unlockedItemSprite.SetNativeSize();
	}

	public void CongratulationDialogMenu()
	{
		if(LevelSelection.Instance.onItemSToreFromMachineSelection)
		{
			// Cleared first, so later visits take the scene-load path unless the flag is set
			// again.
			LevelSelection.Instance.onItemSToreFromMachineSelection=false;
			StoreDialog.Instance.conratulationDialog.SetActive(false);
			GameDialogs.Instance.shouldPurchased = false;
			GamePlayHeader.Instance.gameObject.SetActive(true);
			Time.timeScale = 1;
			GamePlay.Instance.ActivateStore(false);
			GamePlay.Instance.SetupScene();
			

		}
		else
		{
			_sceneLoaderObj.LoadLevel("LevelSelection");
		}
	}
}
