/*
 * Runs the restock screen. Start hides the Next button and the hand pointer and switches the music
 * to gameplay. A button click picks a range of items by level, shows their markers, loads matching
 * sprites into the panel slots and starts the panel animator. Invoke timers then follow: slot
 * animations after 2 seconds, and the hand pointer 1 second later for 4.5 seconds. The fifth
 * stocked item hides the panel after 0.5 seconds, and Next appears 1 second after that.
 * LoadGamePlay clears TutorialPreReq and loads GamePlay.
 */
using UnityEngine;
using UnityEngine.UI;

public class PopulateItemForStocking : MonoBehaviour {

    public static PopulateItemForStocking Instance
    {
        get;private set;
    }
    public GameObject[] _Items ;
    public GameObject _ItemPanel;

    public SceneLoader _sceneLoaderObj;

    public GameObject _NextButton;

    public string[] names;

    int itemsStocked = 0;

    int start;
    int end;

    public GameObject handpointer;
    void Awake()
    {}

    void Start ()
    {
        // Instance is set in Start, not Awake, so it is null for code that runs before this Start.
        Instance = this;

        _NextButton.SetActive(false);

        handpointer.SetActive(false);
        SoundsManager.Instance.PlaySound(SoundsManager.GameSounds.GP_Dialod_Appear_Disappear_SFX);

        SoundsManager.Instance.DeactivateSoundEffect(SoundsManager.GameSounds.MainMenu_BGM);
        SoundsManager.Instance.DeactivateSoundEffect(SoundsManager.GameSounds.LevelSelection_BGM);
        SoundsManager.Instance.PlaySound(SoundsManager.GameSounds.GamePlay_BGM);
	}


    void ShowSilvitItems()
    {
        int currentLevel = GameManager.Instance.GetCurrentLevel();


        // With 5 panel slots, levels 3 and 7 use items 0–4, level 4 uses 5–9, level 5 uses 10–14
        // and level 6 uses 15–19. The start values are fixed while the ends scale with the slot
        // count, so the ranges line up at 5 slots. Any other level keeps the previous range, which
        // starts as 0..0 and shows nothing.
        if (currentLevel == 3 || currentLevel == 7)
        {
            this.start = 0;
            this.end = _ItemPanel.transform.childCount;


        }
        else if (currentLevel == 4)
        {
            this.start = 5;
            this.end = _ItemPanel.transform.childCount * 2;

        }
        else if (currentLevel == 5)
        {
            this.start = 10;
            this.end = _ItemPanel.transform.childCount * 3;
        }
        else if (currentLevel == 6)
        {
            this.start = 15;
            this.end = _ItemPanel.transform.childCount * 4;

        }

        for (int i = start; i < end; i++)
        {
            _Items[i].transform.GetChild(0).gameObject.SetActive(true);
        }

        UpdatePanel();

    }

    public void OnBtnClick()
    {
        ShowSilvitItems();
        _ItemPanel.GetComponent<Animator>().enabled = true;
        SoundsManager.Instance.PlaySound(SoundsManager.GameSounds.AriveItem_SFX);
    }

    void UpdatePanel()
    {

        int j = 0;
        for (int i = start; i < end; i++)
        {
            // Resources.Load returns null for a missing path, so a missing sprite name leaves the
            // slot without a sprite.
            Sprite myImg = (Sprite)Resources.Load("2D/GamePlay/gp_restock/restock/" + names[i], typeof(Sprite));
            _ItemPanel.transform.GetChild(j).GetComponent<Image>().sprite = myImg;
            _ItemPanel.transform.GetChild(j).GetComponent<Image>().SetNativeSize();
            j++;
        }

        AnimateTheItemsInPanel();
    }

    void AnimateTheItemsInPanel()
    {
        for (int i = 0; i < _ItemPanel.transform.childCount; i++)
        {
            // Slots start at scale zero and stay hidden until their scale animations play.
            _ItemPanel.transform.GetChild(i).transform.localScale = new Vector2(0, 0);
        }

        // Invoke finds the method by its name string, so renaming any of these methods breaks the
        // chain without a compile error.
        Invoke("AnimateTheItems", 2f);

    }

    public void UpdateTheGraphics(GameObject item)
    {
        item.transform.GetChild(0).gameObject.SetActive(false);
        itemsStocked++;
        // Only the fifth call hides the panel. The counter is never reset, so this happens once
        // per screen.
        if(itemsStocked == 5)
        {
            Invoke("HidePAnel", 0.5f);
        }
    }

    void HidePAnel()
    {
        _ItemPanel.GetComponent<Animator>().SetBool("hidePanel", true);
        Invoke("ShowNextButton", 1f);
    }
    void AnimateTheItems()
    {
        for (int i = 0; i < _ItemPanel.transform.childCount; i++)
        {

            // Slot i plays the clip "anim_stockItem_scale" followed by i + 1, so each child needs
            // an Animation that holds its numbered clip.
            _ItemPanel.transform.GetChild(i).GetComponent<Animation>().Play("anim_stockItem_scale" + (i + 1));
        }

        Invoke("ActiveHandPointer", 1f);
    }

    private void ActiveHandPointer()
    {
        handpointer.SetActive(true);
        handpointer.GetComponent<Animator>().SetInteger("levelno", GameManager.Instance.GetCurrentLevel());
        Invoke("DeactiveHandPointer", 4.5f);
    }

    private void DeactiveHandPointer()
    {
        // The animator value is set to 10 before the pointer is hidden, replacing the level number
        // set when it was shown.
        handpointer.GetComponent<Animator>().SetInteger("levelno", 10);
        handpointer.SetActive(false);
    }



    void Update ()
    {}

    void ShowNextButton()
    {
        _NextButton.SetActive(true);
    }

    public void LoadGamePlay()
    {
        // The flag is written and saved before the scene loads, so it persists into GamePlay.
        PlayerPrefs.SetInt("TutorialPreReq", 0);
        PlayerPrefs.Save();
        _sceneLoaderObj.LoadLevel("GamePlay");
    }
}
