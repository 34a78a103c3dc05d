// The scene builders: each creates what its scene's scripts use, found by following the code.
using System;
using System.Linq;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using static GamePlayer.Kit;

namespace GamePlayer
{
    public static partial class Scenes
    {
        public static void Build(string scene)
        {
            Kit.dialogs.RemoveWhere(d => !d);
            Camera("Main Camera", "MainCamera");
            Camera("HUDCamera", "HUDCamera");
            EventSystem.current = Obj("EventSystem").AddComponent<EventSystem>();
            switch (scene)
            {
                case "MainMenu": MainMenu(); break;
                case "LevelSelection": LevelSelection(); break;
                case "StockItems": StockItems(); break;
                case "GamePlay": GamePlay(); break;
                case "DemoScene": DemoScene(); break;
                default: throw new ArgumentException("no scene " + scene);
            }
            FillUnset();
        }

        static void Camera(string name, string tag)
        {
            GameObject c = Obj(name);
            c.tag = tag;
            c.AddComponent<UnityEngine.Camera>();
        }

        /// <summary>A SceneLoader with its bar, the moving marker and the loading screen.</summary>
        static SceneLoader Loader(GameObject canvas)
        {
            GameObject screen = Obj("LoadingScreen", canvas, false);
            SceneLoader l = Obj("SceneLoader", canvas).AddComponent<SceneLoader>();
            l._ProgressBar = Img("ProgressBar", screen);
            l._ProgressBar.fillAmount = 0;
            l._objectToActivate = screen;
            LocalMoveScript m = Obj("LoadingMarker", screen).AddComponent<LocalMoveScript>();
            m.start = Obj("BarStart", screen, true, -300).transform;
            m.destination = Obj("BarEnd", screen, true, 300).transform;
            m._smoothMOve = (RectTransform)Obj("Marker", screen, true, -300).transform;
            l.lms = m;
            return l;
        }

        /// <summary>The ad plugin's object, tagged so the scenes find it, with the ad units ticked.</summary>
        static LanletraPlugin Plugin()
        {
            GameObject p = Obj("LanletraPlugin");
            p.tag = "LanletraPlugin";
            LanletraPlugin plugin = p.AddComponent<LanletraPlugin>();
            plugin.HAS_ADMOB_BANNER_AD = plugin.HAS_ADMOB_INTERSTITIAL_AD_MM = plugin.HAS_ADMOB_INTERSTITIAL_AD_Level = true;
            plugin.HAS_ADMOB_INTERSTITIAL_AD_GO = plugin.HAS_ADMOB_NATIVE_AD = plugin.HAS_ADMOB_REWARD_VIDEO_AD_LS = true;
            plugin.HAS_ADMOB_REWARD_VIDEO_AD_CoinStore = plugin.HAS_ADMOB_REWARD_VIDEO_AD_Restock = plugin.HAS_FIREBASE_ANALYTICS = true;
            plugin.nativeAdSize = new Vector2(320, 50);
            plugin.bannerGravity = LanletraPlugin.GRAVITY.GRAVITY_BOTTOM;
            plugin.nativeGravity = LanletraPlugin.GRAVITY.GRAVITY_TOP;
            return plugin;
        }

        /// <summary>The objects that stay across scenes, made once at launch: the ad plugin, the sounds, the billing store.</summary>
        static void Persistent()
        {
            GameObject p = Plugin().gameObject;
            GameObject sounds = Obj("SoundsManager");
            SoundsManager s = sounds.AddComponent<SoundsManager>();
            // A sound plays while its object is on: an effect turns itself off when its clip ends
            // (the clips are missing: one second each), the three music tracks stay on.
            foreach (var f in typeof(SoundsManager).GetFields().Where(f => f.FieldType == typeof(GameObject)))
            {
                GameObject sound = Obj(f.Name, sounds, false);
                if (!f.Name.EndsWith("BGM")) sound.AddComponent<TimedDeActivator>()._Delay = 1;
                f.SetValue(s, sound);
            }
            p.AddComponent<InAppStore>();
            // On the object that stays, so a quit from any scene ends bonus play.
            p.AddComponent<ApplicationQuitHandler>();
        }

        static void MainMenu()
        {
            if (GameObject.FindGameObjectWithTag("LanletraPlugin") == null) Persistent();
            GameObject canvas = Obj("Canvas");
            MainMenu menu = Obj("MainMenu", canvas).AddComponent<MainMenu>();
            Action<Button> handler = b => menu.MenuHandler(b);
            menu.text = Txt("Title", canvas, "Cash Register").gameObject;
            menu.text.AddComponent<Animation>();
            Button play = Btn("Play", canvas, handler);
            play.gameObject.AddComponent<Animation>();
            Obj("PlayGlow", play.gameObject);
            menu.play = play.gameObject;
            menu.arrow = Btn("Arrow", canvas, handler).gameObject;
            Button rate = Btn("RateUs", canvas, handler);
            rate.onClick.AddListener(() => menu._lanletraPlugin.RateUs());
            rate.gameObject.AddComponent<Animation>();
            menu.rateUs = rate.gameObject;
            menu.soundButton = Btn("Sound", canvas, handler);
            menu.soundButton.gameObject.AddComponent<Animation>();
            Btn("MoreFun", canvas, () => menu._lanletraPlugin.MoreFun());
            menu.exitDialog = Dialog("ExitDialog", canvas);
            Txt("ExitText", menu.exitDialog, "Do you want to exit?");
            Btn("Yes", menu.exitDialog, handler);
            Btn("No", menu.exitDialog, handler);
            menu._sceneLoaderObj = Loader(canvas);
        }

        /// <summary>The ad plugin's own test screen, with its own plugin and a button for each call.</summary>
        static void DemoScene()
        {
            GameObject canvas = Obj("Canvas");
            DemoScene demo = Obj("DemoScene", canvas).AddComponent<DemoScene>();
            demo.ozplugin = Plugin();
            demo.toastLabel = Txt("Toast", canvas);
            Btn("LogEvent", canvas, () => demo.logEventBtnClick());
            Btn("ShowBanner", canvas, () => demo.showBanner());
            Btn("HideBanner", canvas, () => demo.hideBanner());
            Btn("RewardedVideo", canvas, () => demo.rewardedVideoButton());
            Btn("ShowInterstitial", canvas, () => demo.showInterstetial());
            Btn("ShowNative", canvas, () => demo.showNative());
            Btn("HideNative", canvas, () => demo.hideNative());
        }
    }
}
