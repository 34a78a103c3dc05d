/*
 * Runs the level map. Start hides the rate dialog, reads the current and unlocked levels from
 * GameManager, removes the lock images of unlocked levels and places the character on the current
 * level. If the unlocked count grew past the saved "PreviousUnlockedLevel", the character walks
 * one level ahead after a short delay. SelectLevel accepts a choice only while _Active. It clears
 * _Active, starts the move and hides the select button, and CharacterMover calls
 * ObjectMovedToPoint on arrival to restore both. The select button hands the chosen level to the
 * older LevelSelection.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class GameLevelSelection : MonoBehaviour {


    public CharacterMover _CharacterMover;

    public GameObject[] _LockImage;

    public GameObject _rateUsDialog;

    
    private int _CurrentSelectedLevel =1;

    private int _CurrentUnlockedLevel = 1;

    private bool _Active = true;

    public bool firstAnimationCheck=false;

    public LevelSelection _LevelSelectionOld;

    public Button _SelectLevelButton;
	
	void Start () {

        // This must come before UnlockLevels, which may show the dialog again when the rate-us
        // flag is set. Reversing the order would hide that dialog right away.
        _rateUsDialog.SetActive(false);

        _CurrentSelectedLevel = GameManager.Instance.GetCurrentLevel();

        _CurrentUnlockedLevel = GameManager.Instance.GetUnlockedLevels();

        UnlockLevels();

        MoveObjectIfLevelUpdate();



      

    }

    public void DailyBonusButtonHandler()
    {
        DailyBonusHandler.Instance.DailyBonusButtonHandler();
    }

    void MoveObjectIfLevelUpdate()
    {

        firstAnimationCheck = false;
        // The default of 1 covers a first visit with nothing saved.
        int prevUnlockedLevel = PlayerPrefs.GetInt("PreviousUnlockedLevel",1);

        // For example, with saved 3 and unlocked 4, the character walks. With saved 4 and unlocked
        // 4, it does not.
        if(_CurrentUnlockedLevel>prevUnlockedLevel)
        {
            firstAnimationCheck = true;
        }

        if(firstAnimationCheck)
        {
            _SelectLevelButton.gameObject.SetActive(false);
            // The character is placed on the current level first, so the delayed walk starts from
            // there.
            _CharacterMover.MoveToPositionWithOutAnimation(_CurrentSelectedLevel);
            StartCoroutine(MoveAfterDelay());

        }
        else
        {
            _CharacterMover.MoveToPositionWithOutAnimation(_CurrentSelectedLevel);
            _SelectLevelButton.gameObject.SetActive(true);
        }



    }
    IEnumerator MoveAfterDelay()
    {
        yield return new WaitForSeconds(0.1f);

        // Goes through SelectLevel, so the move happens only if next is no higher than the
        // unlocked level; the button comes back now only if no walk started, else on arrival. The
        // unlocked count is saved either way, so the walk is not tried again on the next visit.
        int next = _CurrentSelectedLevel + 1;
        SelectLevel(next);
        PlayerPrefs.SetInt("PreviousUnlockedLevel", _CurrentUnlockedLevel);
        if (_Active)
            _SelectLevelButton.gameObject.SetActive(true);
    }
    void Update () {
       
    }

    public void SelectLevel(int m_level)
    {
        // For example, with current 3 and unlocked 4, SelectLevel(4) moves the character, while
        // SelectLevel(5) and SelectLevel(3) are ignored. Any call made during a walk is also
        // ignored until ObjectMovedToPoint runs.
        if(_Active && m_level <= _CurrentUnlockedLevel && m_level != _CurrentSelectedLevel)
        {
             _Active = false;
            _CurrentSelectedLevel = m_level;
            // MoveToPosition goes straight to the target point in one move, not point by point.
            _CharacterMover.MoveToPosition(m_level);

            
            if (_SelectLevelButton)
                _SelectLevelButton.gameObject.SetActive(false);

            // GameManager gets the new level at once, before the character arrives.
            GameManager.Instance.SetupCurrentLevel(_CurrentSelectedLevel);

            PlayerPrefs.SetInt("PreviousUnlockedLevel", _CurrentUnlockedLevel);
            PlayerPrefs.Save();
        }
    }


    void UnlockLevels()
    {
        if (GameConstants.shouldShowrateUsDialog)
        {
            GameConstants.shouldShowrateUsDialog = false;
            ShowRateUsDialog();
        }
        // Lock images are indexed from 0, so an unlocked count of n hides the first n. The array
        // needs at least n entries.
        for (int i=0 ;i< _CurrentUnlockedLevel;i++)
        {
            _LockImage[i].SetActive(false);
        }
    }


    public void ObjectMovedToPoint()
    {
        _Active = true;
        if (_SelectLevelButton)
            _SelectLevelButton.gameObject.SetActive(true);
    }

    public void SelectLevelButtonAction()
    {
        _SelectLevelButton.gameObject.SetActive(false);
        // The button is hidden before the selected level is passed on, so it cannot be pressed
        // twice.
        _LevelSelectionOld.GotItButtonClickListener(_CurrentSelectedLevel);
    }



    void ShowRateUsDialog()
    {
        _rateUsDialog.SetActive(true);
    }


    public void RateUsDialogHandler(Button button)
    {
        // Buttons are told apart by GameObject name, and any name other than these two does
        // nothing.
        switch (button.name)
        {
            case "NoThanks":
                SoundsManager.Instance.PlaySound(SoundsManager.GameSounds.Click_SFX);
                _rateUsDialog.SetActive(false);
                break;

            case "RateUs":
                _LevelSelectionOld._lanletraPlugin.RateUs();
                _rateUsDialog.SetActive(false);
                SoundsManager.Instance.PlaySound(SoundsManager.GameSounds.RateUs_SFX);
                break;
        }

    }
}
