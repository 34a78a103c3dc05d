// The level map and machine selection scene (LevelSelection), built from what its scripts use.
using System;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using static GamePlayer.Kit;

namespace GamePlayer
{
    public static partial class Scenes
    {
        /// <summary>The managers every play scene holds: GameManager first, as its Start must run before the others read it.</summary>
        static GameManager Managers()
        {
            GameObject m = Obj("GameManager");
            GameManager gm = m.AddComponent<GameManager>();
            gm.levels = Data.Levels();
            gm.dailyBonus = Data.DailyBonus();
            Obj("StocksManager").AddComponent<StocksManager>();
            Obj("StoreManager").AddComponent<StoreManager>().storeItems = Data.StoreItems();
            Obj("ItemStoreHandlerForLevelSelection").AddComponent<ItemStoreHandlerForLevelSelection>();
            return gm;
        }

        /// <summary>The level whose button, spot and path point stand at this x.</summary>
        static float LevelX(int level) { return 200 * level; }

        static void LevelSelection()
        {
            Managers();
            GameObject canvas = Obj("Canvas");
            LevelSelection ls = Obj("LevelSelection", canvas).AddComponent<LevelSelection>();
            Action<Button> menu = b => ls.MenuHandler(b);
            ls._sceneLoaderObj = Loader(canvas);
            ls.loadingScreen = ls._sceneLoaderObj._objectToActivate;

            // The map: level buttons (DialogButton: child 0 names the spot, 1 and 2 are the lock
            // overlays), the trolley's spots, the character's path.
            GameObject map = Obj("Map", canvas);
            ls.levelSelection = map;
            GameObject levels = Obj("Levels", map), spots = Obj("Spots", map), path = Obj("Path", map);
            ls.allLevels = levels.transform;
            ls.allSpots = spots.transform;
            ls.ButtonsArray = new DialogButton[30];
            LSPath lsPath = path.AddComponent<LSPath>();
            lsPath._points = new Transform[30];
            for (int i = 1; i <= 30; i++)
            {
                GameObject level = Obj(i.ToString(), levels, true, LevelX(i), 0);
                level.AddComponent<BoxCollider>().size = new Vector3(100, 100, 1);
                level.AddComponent<SpriteRenderer>().sprite = new Sprite { name = "level" };
                DialogButton db = level.AddComponent<DialogButton>();
                ls.ButtonsArray[i - 1] = db;
                Obj(i.ToString(), level);
                Obj("Lock", level);
                Obj("LockStars", level);
                Obj("Spot" + i, spots, true, LevelX(i), 0);
                lsPath._points[i - 1] = Obj("Point" + i, path, true, LevelX(i), 60).transform;
            }
            GameObject trolly = Obj("Trolly", map, true, LevelX(1), 0);
            ls.trolly = trolly.AddComponent<Image>();
            ls.trollySpeed = 400;
            GameObject cameraMover = Obj("CameraMover", trolly);
            CameraMover cm = cameraMover.AddComponent<CameraMover>();
            ls.cameraMove = ls.cameraMoverScript = cm;
            cm.targetCamera = GameObject.FindGameObjectWithTag("MainCamera").transform;
            cm.background = Obj("Background", map).transform;
            cm.maxObject = Obj("MapEnd", map, true, LevelX(30), 0).transform;

            GameLevelSelection gls = Obj("GameLevelSelection", canvas).AddComponent<GameLevelSelection>();
            gls._LevelSelectionOld = ls;
            gls._LockImage = ls.ButtonsArray.Select(b => b.transform.GetChild(1).gameObject).ToArray();
            GameObject character = Obj("Character", map, true, LevelX(1), 60);
            SmoothTransformMove move = character.AddComponent<SmoothTransformMove>();
            move._destination = Obj("CharacterTarget", map).transform;
            move.speed = 4;
            CharacterMover mover = character.AddComponent<CharacterMover>();
            mover._path = lsPath;
            mover._GameLevelSelection = gls;
            gls._CharacterMover = mover;
            ls._SelectLevelButton = gls._SelectLevelButton = Btn("SelectLevel", map, () => gls.SelectLevelButtonAction());
            gls._rateUsDialog = Dialog("RateUsDialog", canvas);
            Btn("NoThanks", gls._rateUsDialog, b => gls.RateUsDialogHandler(b));
            Btn("RateUs", gls._rateUsDialog, b => gls.RateUsDialogHandler(b));

            GameObject bonus = Obj("DailyBonusHandler");
            DailyBonusHandler dbh = bonus.AddComponent<DailyBonusHandler>();
            dbh._sceneLoaderObj = ls._sceneLoaderObj;
            dbh._dailyBonusButton = Btn("DailyBonus", map, () => gls.DailyBonusButtonHandler()).gameObject;

            // The map page swipes: CanvasSwiper moves the page's SmoothMove by page.
            GameObject page = Obj("MapPage", map);
            CanvasSwiper swiper = page.AddComponent<CanvasSwiper>();
            swiper._swipteGesture = page.AddComponent<SwipeGesture>();
            swiper._smoothMove = page.AddComponent<SmoothMove>();
            swiper._smoothMove.speed = 4;
            swiper._SwipeDistancePerIndex = new float[] { 1000, 1000, 1000, 1000, 1000 };

            ls.noVideoAvlblTxt = Txt("NoVideoText", map, "No video available right now").gameObject;
            ls.noVideoAvlblTxt.AddComponent<Animation>();

            ls.rewardedVideoDlg = cm.rewardedvideodlg = Dialog("RewardedVideoDialog", canvas);
            Txt("VideoOffer", ls.rewardedVideoDlg, "Watch a video to earn 1 gold?");
            Btn("Yes", ls.rewardedVideoDlg, menu);
            Btn("No", ls.rewardedVideoDlg, menu);

            ls.offerDialog = Dialog("OfferDialog", canvas);
            ls.offerDialogText = Img("OfferText", ls.offerDialog);
            ls.offerDialogTitle = Img("OfferTitle", ls.offerDialog);
            ls.offerDialogButton = Btn("BuyOffer", ls.offerDialog, menu).gameObject;
            Btn("HideOffer", ls.offerDialog, menu);

            // Machine selection: child 1 holds the machines M1 to M3, child 2 the panel the info
            // dialogs hide, child 8 the POS prompt.
            GameObject ms = ls.machineSelection = Dialog("MachineSelection", canvas);
            Obj("MachineBackground", ms);
            GameObject machines = Obj("Machines", ms);
            ls.allMachines = machines.transform;
            for (int m = 1; m <= 3; m++) Obj("Lock", Btn("M" + m, machines, menu).gameObject);
            Obj("MachinePanel", ms);
            for (int c = 3; c < 8; c++) Obj("Decoration" + c, ms);
            GameObject prompt = Dialog("POSPrompt", ms);
            Txt("POSPromptText", prompt, "Buy the POS machine to serve faster!");
            Btn("HidePOSBuyDialogue", prompt, menu);
            ls.nextButton = Btn("Next", ms, menu).gameObject;
            ls.newStar = Btn("NewStar", ms, menu).gameObject;

            ls.machineInfoDialogue = Dialog("MachineInfoDialog", canvas);
            Txt("MachineInfoText", ls.machineInfoDialogue);
            Btn("HideMachineInfoDialogue", ls.machineInfoDialogue, menu);
            ls.buyMachineDialogue = Dialog("BuyMachineDialog", canvas);
            Btn("HideBuyMachineDialogue", ls.buyMachineDialogue, menu);

            // The POS machine's store dialog, its coin store and the congratulation dialog.
            GameObject store = ls.itemStoreDialog = ls.itemStoredialg = Dialog("MachineStoreDialog", canvas);
            MachineStoreDialog msd = store.AddComponent<MachineStoreDialog>();
            msd.requiredCashText = Txt("RequiredCash", store);
            msd.requiredGoldText = Txt("RequiredGold", store);
            Btn("BuyMachine", store, () => msd.PurchaseItemWithCash());
            ls.coinstore = msd.coinStore = Dialog("CoinStore", canvas);
            Btn("BuyCoins", msd.coinStore, () => msd.BuyCoins());
            Btn("BuyCoinsSpecialOffer", msd.coinStore, () => msd.BuyCoinsSpecialOffer());
            Btn("BuyCoinsPremiumOffer", msd.coinStore, () => msd.BuyCoinsPremimOffer());
            Btn("Cross", msd.coinStore, b => msd.DialogsHandler(b));
            ls.congratulationDialog = msd.conratulationDialog = Dialog("CongratulationDialog", canvas);
            CongratulationDialog cd = msd.conratulationDialog.AddComponent<CongratulationDialog>();
            cd._sceneLoaderObj = ls._sceneLoaderObj;
            cd.unlockedItemSprite = Img("UnlockedItem", msd.conratulationDialog);
            Txt("CongratulationText", msd.conratulationDialog, "Congratulations! New machine unlocked");
            Btn("Home", msd.conratulationDialog, b => msd.DialogsHandler(b));
            msd.nextBtn = ls.nextButton;
            msd.newBtn = ls.newStar;

            ls.gameStore = Obj("GameStore", canvas, false);
        }
    }
}
