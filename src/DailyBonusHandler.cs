/*
 * Keeps one daily bonus controller alive across scenes and stores all of its state in PlayerPrefs.
 * Once at least 24 hours have passed since the stored play time, the bonus becomes available again
 * and its button is shown. Pressing the button uses up the bonus, sets the PlayDailyBonus flag and
 * loads the gameplay scene. Gameplay code reads that flag through GetDailyBonusStatus.
 */
using UnityEngine;
using System;
public class DailyBonusHandler : MonoBehaviour
{
    /// <summary>
    /// The integer values are the ones stored under "PlayDailyBonus".
    /// </summary>
    public enum DailyBonusState { DeActivate = 0, Activated = 1 }
    public GameObject _dailyBonusButton;
    public static DailyBonusHandler Instance { get; private set; }

    public SceneLoader _sceneLoaderObj;
    bool allowQuitting;
    float timeToQuit = 1f;

    void Start()
    {
        if (Instance == null)
        {
            Instance = this;
            DontDestroyOnLoad(gameObject);
        }
        else if (Instance != this)
        {
            // The kept instance takes this map's button and loader, since the first map's are gone.
            Instance._dailyBonusButton = _dailyBonusButton;
            Instance._sceneLoaderObj = _sceneLoaderObj;
            // Destroy takes effect at the end of the frame, so the rest of Start still runs on
            // this duplicate using the same button reference.
            Destroy(gameObject);
        }
        ActiveDailyBonusButton(false);

        // The keys are only seeded once more than two levels are unlocked; existing values are
        // kept.
        if (GameManager.Instance.GetUnlockedLevels() > 2)
        {
            string date = DateTime.Now.ToString();

            if (!PlayerPrefs.HasKey("LastPlayDate")) PlayerPrefs.SetString("LastPlayDate", date);
            if (!PlayerPrefs.HasKey("CanAvailDailyBonus")) PlayerPrefs.SetInt("CanAvailDailyBonus", 1);
            if (!PlayerPrefs.HasKey("PlayDailyBonus")) PlayerPrefs.SetInt("PlayDailyBonus", 0);

            PlayerPrefs.Save();
        }
        CheckDailyBonusAvailability();
    }

    /// <summary>
    /// Shows the button while the day's bonus is still there, renewing it once a day has passed.
    /// </summary>
    public void CheckDailyBonusAvailability()
    {
        if (GameManager.Instance.GetUnlockedLevels() > 2)
        {
            Daycheck();
            ActiveDailyBonusButton(PlayerPrefs.GetInt("CanAvailDailyBonus") == 1);
        }
    }

    void Update()
    {
       
    }

    public bool Daycheck()
    {
        string loadDate = PlayerPrefs.GetString("LastPlayDate");
        // Parses the stored string with the current culture, the same culture DateTime.ToString
        // used to write it.
        DateTime oldDate = Convert.ToDateTime(loadDate);
        DateTime newDate = DateTime.Now;

        Debug.Log("Old Date : " + oldDate);
        Debug.Log("Old Date : " + newDate);

        TimeSpan difference = newDate.Subtract(oldDate);
        Debug.Log("difference : " + difference.Duration());

        // Days counts whole 24-hour periods, not calendar days: a last play at 20:00 and a check
        // at 19:00 the next day give 23 hours, so Days is 0 and no bonus.
        if (difference.Days >= 1)
        {
            Debug.Log("New Reward!");
            string date = Convert.ToString(newDate);
            PlayerPrefs.SetString("LastPlayDate", date);
            PlayerPrefs.SetInt("CanAvailDailyBonus", 1);
            PlayerPrefs.Save();

            // Returns true only when the bonus was renewed by this call, and resets the 24-hour
            // window from now.
            return true;
        }
        else
        {
            return false;
        }
    }

    /// <summary>
    /// Uses up the day's bonus and plays the bonus level.
    /// </summary>
    public void DailyBonusButtonHandler()
    {
        ActiveDailyBonusButton(false);
        PlayerPrefs.SetInt("CanAvailDailyBonus", 0);
        SetDailyBonusStatus((int)DailyBonusState.Activated);
        _sceneLoaderObj.LoadLevel("GamePlay");
    }

    public void ActiveDailyBonusButton (bool status) {
        _dailyBonusButton.SetActive(status);
    }

    public int GetDailyBonusStatus()
    {
        return PlayerPrefs.GetInt("PlayDailyBonus");
    }

    public void SetDailyBonusStatus(int value)
    {
        PlayerPrefs.SetInt("PlayDailyBonus", value);
        PlayerPrefs.Save();
    }
}
