/*
 * Runs the main menu: seeds default PlayerPrefs flags, plays a timed intro and routes buttons by
 * name. Start creates any missing flag with 0, stops the four entry animations and schedules
 * MoveTextAndButtons after 0.8 s. That method plays the entry clips and schedules TextAndPlay one
 * second later, which loads the sound sprites, may show an interstitial and syncs the sound
 * button. From then on RateUsAnimation repeats every two seconds. Escape opens the exit dialog,
 * whose Yes and No buttons go through MenuHandler.
 */
using System.Collections; using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class MainMenu : MonoBehaviour
{
    public GameObject text;
    public GameObject play, arrow,rateUs;
    public Button soundButton;
    public GameObject exitDialog;
    private Sprite soundOffSpr, soundOnSpr;
    public SceneLoader _sceneLoaderObj;
    public LanletraPlugin _lanletraPlugin;

    void Awake()
	{
		// A GameObject tagged LanletraPlugin must exist when Awake runs, otherwise GetComponent is
		// called on null and throws.
		_lanletraPlugin = GameObject.FindGameObjectWithTag ("LanletraPlugin").GetComponent<LanletraPlugin> (); 
	}

	void Start()
    {
        // Each missing flag is created as 0 so the key exists from the first launch on; existing
        // values are kept.
        if(!PlayerPrefs.HasKey("RestockItemTutorialStatus"))
        {
            PlayerPrefs.SetInt("RestockItemTutorialStatus", 0);
        }

        if (!PlayerPrefs.HasKey("ShouldShowMainMenuAd"))
        {
            PlayerPrefs.SetInt("ShouldShowMainMenuAd", 0);
        }

        if (!PlayerPrefs.HasKey("POSTutorial"))
        {
            PlayerPrefs.SetInt("POSTutorial", 0);
        }

        if (!PlayerPrefs.HasKey("RestockItemStatus"))
        {
            PlayerPrefs.SetInt("RestockItemStatus", 0);
        }

        if (!PlayerPrefs.HasKey("AutoCollectDlgAvailable"))
        {
            PlayerPrefs.SetInt("AutoCollectDlgAvailable", 0);
        }

        if (!PlayerPrefs.HasKey("TutorialPreReq"))
        {
            PlayerPrefs.SetInt("TutorialPreReq", 0);
        }

        if (!PlayerPrefs.HasKey("CreditCardTutorial"))
        {
            PlayerPrefs.SetInt("CreditCardTutorial", 0);
        }

        if(!PlayerPrefs.HasKey("ShouldShowAds"))
        {
            PlayerPrefs.SetInt("ShouldShowAds", 0);
        }


        // The arrow stays hidden and all entry animations stay stopped until the Invoke below
        // starts the intro.
        arrow.SetActive(false);
        text.GetComponent<Animation>().Stop();
        play.GetComponent<Animation>().Stop();
        rateUs.GetComponent<Animation>().Stop();
        soundButton.GetComponent<Animation>().Stop();
        // Invoke finds the method by its string name, so renaming MoveTextAndButtons breaks the
        // intro without a compile error.
        Invoke("MoveTextAndButtons", 0.8f);
        SoundsManager.Instance.DeactivateSoundEffect(SoundsManager.GameSounds.LevelSelection_BGM);
        SoundsManager.Instance.DeactivateSoundEffect(SoundsManager.GameSounds.GamePlay_BGM);
    }

	void MoveTextAndButtons()
	{   
        Debug.Log("UNITY........MoveTextAndButtons()..........Start ");
        text.GetComponent<Animation>().Play("Text");
        soundButton.GetComponent<Animation>().Play("RateUs");
        rateUs.GetComponent<Animation>().Play("Sound");
        play.GetComponent<Animation>().Play("Play");
        Invoke("TextAndPlay", 1);
        Debug.Log("UNITY........MoveTextAndButtons()..........Ends ");

    }

	void TextAndPlay()
	{
        Debug.Log("UNITY........TextAndPlay()..........Start ");
        text.GetComponent<Animation>().Play("TextRotate");
		// The first child of play is hidden and the arrow shown once the intro ends.
		play.transform.GetChild (0).gameObject.SetActive (false);
		arrow.SetActive (true);
		play.GetComponent<Animation>().Play("PlayScale");
		InvokeRepeating("RateUsAnimation",0.5f,2);
        // The sound sprites are loaded only here, so before TextAndPlay runs ToggleSoundButton
        // would set a null override sprite.
        soundOffSpr = (Sprite)Resources.Load("2D/MainMenu/mm_sound-off", typeof(Sprite));
        soundOnSpr = (Sprite)Resources.Load("2D/MainMenu/mm_sound-on", typeof(Sprite));
        Debug.Log("UNITY........TextAndPlay()..........Ends ");
        // First visit: ShouldShowMainMenuAd is 0, so no ad is shown and the flag becomes 1; every
        // later run shows the interstitial unless ShouldShowAds is 1, which MachineStoreDialog
        // sets after a coin purchase.
        if (PlayerPrefs.GetInt("ShouldShowMainMenuAd") == 1)
        {
			if(PlayerPrefs.GetInt("ShouldShowAds") == 0)
			{
                     _lanletraPlugin.ShowAdMobInterstitial();
			}
        
        }
        else
        {
            PlayerPrefs.SetInt("ShouldShowMainMenuAd", 1);
            PlayerPrefs.Save();
        }

        // Also starts the main-menu music when sound is on.
        ToggleSoundButton();

        if (!PlayerPrefs.HasKey("RestockItemTutorialStatus"))
        {
            PlayerPrefs.SetInt("RestockItemTutorialStatus", 0);
        }
        PlayerPrefs.Save();
    }

    void RateUsAnimation()
	{
		rateUs.GetComponent<Animation>().Play("RateUsPopUp");
	}

    void Update()
    {
        if(Input.GetKeyDown(KeyCode.Escape))
        {
            exitDialog.SetActive(true);
        }
    }

    public void MenuHandler(Button button)
    {
        
        // Cases match the clicked Button's GameObject name; an unmatched name does nothing.
        switch (button.name)
        {
            case "Play":
                SoundsManager.Instance.PlaySound(SoundsManager.GameSounds.Play_SFX);
                _sceneLoaderObj.LoadLevel("LevelSelection");
                break;

            case "Arrow":
                SoundsManager.Instance.PlaySound(SoundsManager.GameSounds.Play_SFX);
                _sceneLoaderObj.LoadLevel("LevelSelection");
                break;

            case "Sound":
                // Sound is flipped first, so playSoundBtn plays the click only when sound has just
                // been turned on.
                SoundsManager.Instance.ActivateSounds(!SoundsManager.Instance.IsSoundActivated());
                playSoundBtn();
                ToggleSoundButton();
                break;

            case "RateUs":
                SoundsManager.Instance.PlaySound(SoundsManager.GameSounds.RateUs_SFX);
                break;

            case "Yes":
                SoundsManager.Instance.PlaySound(SoundsManager.GameSounds.Yes_SFX);
                // Application.Quit has no effect in the Editor.
                Application.Quit();
                break;

            case "No":
                SoundsManager.Instance.PlaySound(SoundsManager.GameSounds.No_SFX);
                exitDialog.SetActive(false);
                break;
        }
    }

	/// <summary>
	/// Sets the button sprite from the current sound state rather than flipping it, and plays the
	/// menu music when sound is on.
	/// </summary>
	void ToggleSoundButton()
	{
		bool activateSound = SoundsManager.Instance.IsSoundActivated ();
		if (activateSound) {
            soundButton.GetComponent<Image>().overrideSprite = soundOnSpr;
			SoundsManager.Instance.PlaySound (SoundsManager.GameSounds.MainMenu_BGM);
		}
		else
        {

            soundButton.GetComponent<Image>().overrideSprite = soundOffSpr;
		}
	}

	void playSoundBtn ()
	{	
		bool activateSound = SoundsManager.Instance.IsSoundActivated ();
		if (activateSound) {
			SoundsManager.Instance.PlaySound (SoundsManager.GameSounds.SoundBtn_SFX);
		}
	}
}
