/*
 * Exercises single game components away from their levels. Part builds a bare named object at a
 * chosen spot holding one component, and the test fills its public fields. The test then drives it
 * with Engine.Step, fed touches, direct pointer events or the inherited Click, Drag and Wait
 * helpers, and checks positions, visibility, text, saved keys or opened links. Static fields on
 * Drag and DragItemHandler are set directly and, being static, stay set afterwards.
 */
using GamePlayer;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// <summary>The parts placed in scenes, on objects the way the engine places them, driven by their own inputs.</summary>
public class PartsTests : Play
{
    /// <summary>
    /// The position is set before AddComponent, so the component sees (x, y, 0) from its first
    /// frame.
    /// </summary>
    static T Part<T>(string name, float x = 0, float y = 0) where T : Component
    {
        GameObject g = new GameObject(name);
        g.transform.localPosition = new Vector3(x, y, 0);
        return g.AddComponent<T>();
    }

    [Fact]
    public void J35_ParallaxPlacesTheBackgroundsAndKeepsTheCameraBetweenThem()
    {
        Transform camera = Camera.main.transform;
        ParallexPositioning parallax = Part<ParallexPositioning>("Parallax");
        parallax.bg1 = new GameObject("Bg1").transform;
        parallax.bg2 = new GameObject("Bg2").transform;
        // After one step, bg2 is expected one screen width right. A camera pushed to 100000 is
        // pulled back to 1.5 widths: at a width of 800, bg2 sits at 800 and the camera at 1200.
        Engine.Step();
        Assert.Equal(Screen.width, parallax.bg2.position.x);
        camera.position = new Vector3(100000, 0, 0);
        Engine.Step();
        Assert.Equal(Screen.width * 1.5f, camera.position.x);
    }

    [Fact]
    public void J35_J36_TheScannerLightParticlesAndStarsShowBrieflyAndADroppedReceiptGoesBack()
    {
        ToCheckout(7);
        Click("POSTrialOK");
        Wait(1);
        Click("Start");
        Wait(2.5f);
        Drag("Item", "ItemScanner");
        // The scanner light should exist right after the scan and be gone 0.3 s later; the bag
        // particles likewise last under 1.1 s.
        Assert.NotNull(GameObject.Find("ScannerLight"));
        Wait(0.3f);
        Assert.Null(GameObject.Find("ScannerLight"));
        Wait(2);
        Drag("Item", "Bag");
        Assert.True(Shown("itemInBagParticles"));
        Wait(1.1f);
        Assert.False(Shown("itemInBagParticles"));

        Wait(2.5f);
        Drag("Item", "ItemScanner");
        Wait(2);
        Drag("Item", "Bag");
        ServeItems();
        OpenDrawer();
        GiveNotes();
        // Change is cash received minus the total, paid in ones, then 50-cent coins: 3.5 gives
        // three ones, leaving 0.5, then one coin.
        double change = CashManager.Instance.receivedNotes - GameManager.Instance.allItemsPrice;
        for (; change >= 1; change -= 1) Drag("Dollar-1", "CashReceiver(Clone)");
        for (; change > 0; change -= 0.5) Drag("Cent-50", "CashReceiver(Clone)");
        Wait(2.5f);
        // The transform is held so its offset can be read after release; both checks round to zero
        // decimals, so under 0.5 units counts as home.
        Transform receipt = Find("ItemReceipt").transform;
        // Dropped on the machine, not the tray, the receipt should still be off its spot, then
        // back within 2 s.
        Drag("ItemReceipt", "Machine");
        Assert.NotEqual(0, receipt.localPosition.magnitude, 0);
        Wait(2);
        Assert.Equal(0, receipt.localPosition.magnitude, 0);

        Drag("ItemReceipt", "CashReceiver(Clone)");
        Wait(0.5f);
        Drag("CashReceiver(Clone)", "Customer");
        Wait(2);
        // The start point is read before the bag drop, to compare once the stars seen at 2.5 s are
        // all gone 4 s later.
        Vector3 start = Kit.Named("CashStarsStart").transform.position;
        Drag("Bag", "Trolly");
        Wait(2.5f);
        Assert.NotEqual(0, Kit.Named("CashStars").transform.childCount);
        Wait(4);
        Assert.Equal(0, Kit.Named("CashStars").transform.childCount);
        // The stars spawn around their start point, which stays where it is.
        Assert.Equal(start, Kit.Named("CashStarsStart").transform.position);
    }

    [Fact]
    public void J36_DragPartsFollowThePointerAndReturnWhenLetGo()
    {
        GameObject target = new GameObject("Target");
        target.transform.position = new Vector3(300, 200, 0);

        // Being static, this holds for every Drag; a release should put the object here, not on
        // the target.
        global::Drag.setPosOnUP = new Vector2(5, 6);
        Part<BoxCollider>("Draggable").gameObject.AddComponent<global::Drag>();
        Drag("Draggable", "Target");
        Assert.Equal(new Vector3(5, 6, 0), Find("Draggable").transform.position);

        DragObject picker = Part<DragObject>("Picker");
        // The box spans 40 to 60 on each axis, so the Began touch at (50, 50) picks it and the
        // Moved touch carries its x to 400.
        Part<BoxCollider>("Box", 50, 50).size = new Vector3(20, 20, 1);
        Input.touchList.Add(new Touch { position = new Vector2(50, 50), phase = TouchPhase.Began });
        Engine.Step();
        Assert.Equal("Box", picker.pickedObject.name);
        Input.touchList.Add(new Touch { position = new Vector2(400, 50), phase = TouchPhase.Moved });
        Engine.Step();
        Assert.Equal(400, Find("Box").transform.position.x, 0);

        // A drag should hide the hand pointer, and a second after release the card should be back
        // at (10, 10).
        NewDragDrop card = Part<NewDragDrop>("Card", 10, 10);
        card.handpointer = new GameObject("Hand");
        Drag("Card", "Target");
        Assert.False(card.handpointer.activeSelf);
        Wait(1);
        Assert.Equal(new Vector3(10, 10, 0), card.transform.position);
        // Picked up again half-way back, it still goes back to where it first was.
        Drag("Card", "Target");
        Wait(0.4f);
        Drag("Card", "Target");
        Wait(1);
        Assert.Equal(new Vector3(10, 10, 0), card.transform.position);

        SimpleDragScript sticker = Part<SimpleDragScript>("Sticker", 640, 360);
        Engine.Step();
        // A first drag frame off the screen keeps it where it was pressed.
        var e = new UnityEngine.EventSystems.PointerEventData(null) { position = new Vector2(640, 360) };
        sticker.OnPointerDown(e);
        e.position = new Vector2(-5000, 360);
        sticker.OnDrag(e);
        Assert.Equal(new Vector3(640, 360, 0), sticker.transform.position);
        sticker.OnPointerUp(e);
        // A normal release leaves the sticker on the target's (300, 200).
        Drag("Sticker", "Target");
        Assert.Equal(new Vector3(300, 200, 0), sticker.transform.position);

        DragItemHandler.dragStatueEnum = DragItemHandler.DragStatue.Dragible;
        DragItemHandler item = Part<DragItemHandler>("Loose", 20, 20);
        item.bag = new GameObject("Bag");
        item.bag.AddComponent<Animator>();
        Engine.Step();
        // Dropped away from the bag, the item returns to (20, 20) and the bag's Animator plays
        // show, then hide.
        Drag("Loose", "Target");
        Assert.Equal(new Vector3(20, 20, 0), item.transform.position);
        Assert.Equal(new[] { "anim_show_bag", "anim_hide_bag" }, item.bag.GetComponent<Animator>().played);
        // Into the bag, then the same object comes back as the next item: let go elsewhere, it goes back.
        item.gameObject.AddComponent<BoxCollider2D>();
        item.bag.AddComponent<BoxCollider2D>();
        Drag("Loose", "Bag");
        Assert.False(item.gameObject.activeSelf);
        // Invokes still pending from the bag drop are cancelled before the object is switched back
        // on.
        item.CancelInvoke();
        item.gameObject.SetActive(true);
        DragItemHandler.dragStatueEnum = DragItemHandler.DragStatue.Dragible;
        // The return point is its position now, not (20, 20).
        Vector3 start = item.transform.position;
        Drag("Loose", "Target");
        Assert.Equal(start, item.transform.position);
    }

    [Fact]
    public void J37_TheOnScreenLogKeepsTheLast5000CharactersAndPauses()
    {
        UpdateLogInText log = Part<UpdateLogInText>("Log");
        log.textBox = new GameObject("LogText").AddComponent<Text>();
        log.LogSomehtig("hello");
        Assert.Equal("hello\n", log.textBox.text);
        // "hello\n" plus 5200 x's and a newline make 5207 characters, cut from the front to the
        // last 5000, so "hello" is gone.
        Debug.Log(new string('x', 5200));
        Assert.Equal(5000, log.textBox.text.Length);
        Assert.EndsWith("xx\n", log.textBox.text);
        Text label = new GameObject("PauseLabel").AddComponent<Text>();
        // While paused, clearAllLog empties the box and new lines are dropped until ResumeLog.
        log.PauseLog(label);
        Assert.Equal("Resume", label.text);
        log.clearAllLog();
        Debug.Log("ignored");
        Assert.Equal("", log.textBox.text);
        log.ResumeLog();
        Debug.Log("again");
        Assert.Equal("again\n", log.textBox.text);
    }

    [Fact]
    public void J38_UIButtonHelperLoadsRestartsQuitsRatesAndToggles()
    {
        UIButtonHelper help = Part<UIButtonHelper>("Help");
        Object.DontDestroyOnLoad(help.gameObject);
        help.Load_Level(1);
        Assert.Equal("LevelSelection", Engine.loadedScene);
        int loads = Engine.loads;
        // Same scene name, and exactly one more load.
        help.Restart_Level();
        Assert.Equal("LevelSelection", Engine.loadedScene);
        Assert.Equal(loads + 1, Engine.loads);
        GameObject rate = new GameObject("Rate"), over = new GameObject("Over");
        over.SetActive(false);
        // Rate_Us saves "rated", opens one link, shows the second object and hides the first.
        help.Rate_Us(rate, over);
        Assert.Equal("rated", PlayerPrefs.GetString("rateUs"));
        Assert.Single(Application.openedURLs);
        help.More_Apps("https://example.com/more-apps");
        Assert.Equal("https://example.com/more-apps", Application.openedURLs[1]);
        Assert.True(over.activeSelf);
        Assert.False(rate.activeSelf);
        help.SetActive_True(rate);
        Assert.True(rate.activeSelf);
        help.Exit_No(rate);
        Assert.False(rate.activeSelf);
        help.Exit_Yes();
        Assert.True(Application.quitRequested);
    }

    [Fact]
    public void J39_ScreenHelpersScaleByTheScreenAndTellTheNetwork()
    {
        // 480 maps to half the width and 320 to half the height; getVector3 scales x by 480/800
        // times the aspect, so at 800 by 600, 1 becomes 0.8.
        Assert.Equal(Screen.width / 2f, Utils.getX(480));
        Assert.Equal(Screen.height / 2f, Utils.getY(320));
        Assert.Equal(1 * 480f / 800 * Screen.width / Screen.height, Utils.getVector3(Vector3.one).x, 3);

        GUITexture texture = Part<GUITexture>("Texture");
        // After a step, inset x 480 becomes half the width and height 64 a tenth of the screen
        // height.
        texture.pixelInset = new Rect(480, 320, 96, 64);
        texture.gameObject.AddComponent<MultiresolutionObject>();
        Engine.Step();
        Assert.Equal(Screen.width / 2f, texture.pixelInset.x);
        Assert.Equal(Screen.height / 10f, texture.pixelInset.height);

        ToMap();
        // The map's first level sits at x 200 through getVector3's factor, to three decimals.
        Assert.Equal(200 * 480f / 800 * Screen.width / Screen.height, Kit.Named("Levels").transform.GetChild(0).localPosition.x, 3);

        Assert.True(Utils.isInternetConnected());
        Application.internetReachability = NetworkReachability.NotReachable;
        Assert.False(Utils.isInternetConnected());
    }

    [Fact]
    public void J40_TheOlderCalculatorReadsTwoDigitsEachSide()
    {
        CashCalculator calc = Part<CashCalculator>("Calculator");
        calc.rvText = new GameObject("Rv").AddComponent<Text>();
        calc.ivText = new GameObject("Iv").AddComponent<Text>();
        Engine.Step();
        // Each key is a fresh Button differing only in its name.
        void Keys(params string[] keys) { foreach (string key in keys) calc.CalculationMenu(new GameObject(key).AddComponent<Button>()); }
        // Two digits are kept each side: 4, 7, 9 shows "47" and 5, 0, 1 shows "50"; Enter gives
        // 47.5 and hides the calculator.
        Keys("4", "7", "9", "Point", "5", "0", "1");
        Assert.Equal("47", calc.rvText.text);
        Assert.Equal("50", calc.ivText.text);
        Keys("Enter");
        Assert.Equal(47.5, Kit.Get<double>(calc, "allItemsPrice"));
        Assert.False(calc.gameObject.activeSelf);

        // Clear starts a new entry, and each Enter reads it afresh.
        calc.gameObject.SetActive(true);
        Keys("Clear", "1", "2", "Point", "2", "5", "Enter");
        Assert.Equal(12.25, Kit.Get<double>(calc, "allItemsPrice"), 6);
        Keys("Clear", "4", "Enter");
        Assert.Equal(4, Kit.Get<double>(calc, "allItemsPrice"));
    }

    [Fact]
    public void J41_TheFirstInstanceIsKeptAcrossScenesAndTheOfferNameIsKept()
    {
        TestScriptForInstance first = Part<TestScriptForInstance>("Keeper");
        Engine.Step();
        // Two steps after the load, the first object is still Instance and alive; the second is
        // destroyed, so it converts to false.
        Engine.LoadScene("MainMenu");
        TestScriptForInstance second = Part<TestScriptForInstance>("Keeper");
        Engine.Step();
        Engine.Step();
        Assert.Same(first, TestScriptForInstance.Instance);
        Assert.True(first);
        Assert.False(second);

        OfferDialogHandler offers = Part<OfferDialogHandler>("Offers");
        offers.SetOfferName(3);
        Assert.Equal(3, offers.GetOfferName());
    }
}
