// The MainMenuScreen scene (build index 0), built in code from the game's components.
using Cosmetics;
using TMPro;
using UnityEngine;
using UnityEngine.Audio;
using UnityEngine.Rendering;
using UnityEngine.Rendering.Universal;
using UnityEngine.UI;
using UnityEngine.Video;
using static Host.Kit;

namespace Host
{
    public static partial class Scenes
    {
        public static void Register()
        {
            UnityEngine.SceneManagement.SceneManager.AddScene("MainMenuScreen", MainMenuScreen);
            UnityEngine.SceneManagement.SceneManager.AddScene("Endless", Endless);
            UnityEngine.SceneManagement.SceneManager.AddScene("Platformer", Platformer);
        }

        /// The audio mixer and its group, with the values the game sets on it.
        public static AudioMixerGroup Mixer()
        {
            var mixer = new AudioMixer { name = "NewAudioMixer" };
            return new AudioMixerGroup { name = "Master", audioMixer = mixer };
        }

        /// The sound manager, the menu click and the button click sound.
        static GameObject Sound(AudioMixerGroup group)
        {
            GameObject sound = Obj("SoundManager", null, "SoundManager");
            sound.AddComponent<AudioSource>().outputAudioMixerGroup = group;
            sound.Add<SoundManager>();
            Obj("MenuClick", null, "MenuClick").AddComponent<AudioSource>().outputAudioMixerGroup = group;
            Obj("ButtonSound").Add<ClickedButtonSound>("audioMixer", group);
            return sound;
        }

        /// The Global Volume with the overrides the game reads, and PostProcessing.
        static void PostProcessingObjects()
        {
            var volume = Obj("Global Volume").AddComponent<Volume>();
            volume.profile.Add<Bloom>();
            volume.profile.Add<LensDistortion>();
            volume.profile.Add<ChromaticAberration>();
            volume.profile.Add<UnityEngine.Rendering.Universal.Vignette>();
            volume.profile.Add<ColorAdjustments>();
            Obj("PostProcessing").Add<PostProcessing>();
        }

        /// The settings page as a prefab, and the tilt pages it opens, under the given parent.
        static GameObject SettingsPrefab(GameObject prefabs, GameObject pagesParent, out GameObject tiltConfiguration, out GameObject tiltCalibration)
        {
            tiltConfiguration = UI("TiltConfiguration", pagesParent, false);
            var tilt = tiltConfiguration.AddComponent<TiltConfiguration>();
            tiltCalibration = UI("TiltCalibration", tiltConfiguration, false);
            tiltCalibration.Add<TiltCalibration>("timerText", Text("CalibrationTimer", tiltCalibration));
            Wire(tilt, "sensitivity", Slider("TiltSensitivity", tiltConfiguration, 0, 10, tilt, "SaveSliders"),
                "deadzone", Slider("TiltDeadzone", tiltConfiguration, 0, 1, tilt, "SaveSliders"),
                "resetCalibration", Button("ResetCalibration", tiltConfiguration, tilt, "ResetCalibration"));
            Button("Calibrate", tiltConfiguration, tiltCalibration, "SetActive", true);
            Button("TiltBack", tiltConfiguration, tiltConfiguration, "SetActive", false);

            GameObject root = UI("Settings", prefabs);
            var settings = root.AddComponent<Settings>();
            GameObject page = UI("SettingsMenu", root);
            GameObject reset = UI("ResetSaveMenu", root, false);
            Slider music = Slider("MusicVolume", page, -40, 1, settings, "SetMusicVolume");
            Slider sfx = Slider("SFXVolume", page, -40, 1, settings, "SetSFXVolume");
            Slider bloom = Slider("PostProcessing", page, 0, 1, settings, "SetBloomAmount");
            var showFPS = UI("ShowFPS", page).AddComponent<Toggle>();
            showFPS.onValueChanged.AddPersistentListener(settings, "ShowFPS");
            Wire(settings, "music", music, "sfx", sfx, "bloomSlider", bloom,
                "renderScale", Slider("RenderScale", page, 0.1f, 1, settings, "SetRenderScale"),
                "size", Slider("UISize", page, 0.5f, 1.5f), "opacity", Slider("UIOpacity", page, 0, 1),
                "windowMode", Dropdown("WindowMode", page, settings, "WindowMode", "Windowed", "Borderless"),
                "resolutionPicker", Dropdown("Resolution", page, settings, "SetResolution"),
                "fpsCap", Dropdown("FPSCap", page, settings, "SetFPSCap", "Unlimited", "240", "144", "120", "90", "60", "30"),
                "showFPSToggle", showFPS,
                "resetSaveMenu", reset, "settingsMenu", page);
            page.Add<MusicSlider>("slider", music);
            page.Add<SFXSlider>("slider", sfx);
            page.Add<PostProcessingSlider>("slider", bloom);
            Button("Save", page, settings, "SaveSettings");
            Button("ResetSave", page, settings, "OpenResetSaveMenu");

            GameObject controls = UI("Controls", page);
            var selector = controls.AddComponent<ControlsSelector>();
            Wire(selector, "controlsDropdown", Dropdown("ControlMethod", controls, selector, "SelectControlMethod", "Tilt", "Joystick", "D-pad"),
                "configureButton", Button("Configure", controls, tiltConfiguration, "SetActive", true));
            var method = controls.AddComponent<SetControlsMethod>();
            Button("Controls1", controls, method, "ChangeControls", 1);
            Button("Controls2", controls, method, "ChangeControls", 2);
            Wire(method, "buttonBg1", UI("Controls1Selected", controls), "buttonBg2", UI("Controls2Selected", controls));

            GameObject loading = UI("ResetLoadingScreen", prefabs);
            reset.Add<ResetPlayerPrefs>("loadingScreen", loading);
            Button("ResetYes", reset, reset.GetComponent<ResetPlayerPrefs>(), "Reset");
            Button("ResetNo", reset, settings, "BackToSettings");
            return root;
        }

        public static void MainMenuScreen()
        {
            GameObject prefabs = Templates();
            AudioMixerGroup group = Mixer();

            // The menu's background video and the loading screen hear the first cosmetics load.
            GameObject video = Obj("BackgroundVideo");
            video.AddComponent<VideoPlayer>();
            var broll = video.Add<PlayBRoll>();
            GameObject canvas = UI("Canvas", null);
            canvas.tag = "Canvas";
            canvas.AddComponent<Canvas>();
            Obj("SafeAreaDetection").Add<SafeAreaDetection>();
            GameObject safe = UI("SafeArea", canvas);
            safe.Add<SafeAreaPanel>();

            var menu = canvas.AddComponent<MainMenu>();
            GameObject main = UI("MainMenu", safe);
            Button("Endless", main, menu, "ClickEndless");
            Button("Skins", main, menu, "OpenSkins");
            Button("SettingsButton", main, menu, "OpenSettings");
            Button("Statistics", main, menu, "OpenStatistics");
            Button("Credits", main, menu, "OpenCredits");
            Button("Account", main, menu, "OpenAccountPage");
            Button("Quit", main, menu, "QuitYes");
            Button("Website", main, menu, "OpenLink", "https://game.example");
            TextMeshProUGUI highscore = Text("Highscore", main);
            highscore.gameObject.Add<Highscore>("InGame", false, "text", highscore);
            Text("Money", main).gameObject.Add<Money>();
            main.GetComponentInChildren<Money>().gameObject.Add<TMPWidthContainerFitter>();
            Obj("Debug", main).Add<debugStuff>();

            GameObject endless = UI("EndlessScreen", canvas, false);
            Button<PlayEndless>("PlayEndless", endless, "Play");
            Button<PlayPlatformer>("PlayPlatformer", endless, "Play");
            Button("EndlessBack", endless, menu, "BackToMainMenu");
            OnlineMenu(canvas, endless, prefabs, out GameObject account);

            GameObject shop = UI("CustomizationScreen", canvas, false);
            var shopUI = shop.AddComponent<CosmeticsUI>();
            Image[] previews = new Image[2];
            TextMeshProUGUI[] titles = new TextMeshProUGUI[2], labels = new TextMeshProUGUI[2];
            Button[] equip = new Button[2];
            string[] kinds = { "Skin", "Background" };
            for (int i = 0; i < 2; i++)
            {
                GameObject panel = UI(kinds[i] + "Panel", shop);
                previews[i] = UI(kinds[i] + "Preview", panel).AddComponent<Image>();
                titles[i] = Text(kinds[i] + "Title", panel);
                GameObject buttons = UI(kinds[i] + "Buttons", panel);
                var paging = buttons.Add<CosmeticUIButtons>("cosmeticType", (CosmeticType)i, "cosmeticsUI", shopUI);
                equip[i] = Button(kinds[i] + "Equip", panel, paging, "Equip");
                equip[i].gameObject.AddComponent<Animator>();
                labels[i] = Text(kinds[i] + "EquipLabel", equip[i].gameObject);
                Button next = Button(kinds[i] + "Next", buttons, paging, "PageChange", 1);
                Button previous = Button(kinds[i] + "Previous", buttons, paging, "PageChange", -1);
                if (i == 1)
                {
                    next.onClick.AddPersistentListener(broll, "PreviewBGs");
                    previous.onClick.AddPersistentListener(broll, "PreviewBGs");
                }
            }
            equip[0].onClick.AddPersistentListener(shopUI, "SubmitSelectedSkin");
            Wire(shopUI, "preview", previews, "title", titles, "equipButtonText", labels, "equipButton", equip,
                "purchaseSoundEffect", Obj("PurchaseSound", shop).AddComponent<AudioSource>(),
                "notEnoughMoneySoundEffect", Obj("NotEnoughMoneySound", shop).AddComponent<AudioSource>());
            Button("ShopBack", shop, menu, "BackToMainMenu").onClick.AddPersistentListener(broll, "GoBackFromCosmetics");
            shop.Add<MatchHeight>("transformToMatch", shop.transform, "transformToBeChanged", previews[1].transform);

            GameObject stats = UI("StatisticsScreen", canvas, false);
            stats.Add<StatisticsViewer>("readLocalStatistics", true,
                "playtimeCounter", Text("PlayTime", stats), "launchesCounter", Text("Launches", stats),
                "jumpCounter", Text("Jumps", stats), "deathCounter", Text("Deaths", stats), "earnedCoinsCounter", Text("EarnedCoins", stats));
            Button("StatisticsBack", stats, menu, "BackToMainMenu");

            GameObject credits = UI("CreditsScreen", canvas, false);
            Button("Link", credits, credits.AddComponent<LinkUrl>(), "OpenUrl", "https://game.example/credits");
            Button("CreditsBack", credits, menu, "BackToMainMenu");

            GameObject settings = SettingsPrefab(prefabs, canvas, out _, out _);
            Wire(menu, "mainMenuScreen", main, "StatsScreen", stats, "settingsScreen", settings, "endlessScreen", endless,
                "CustomizationScreen", shop, "creditsScreen", credits, "accountScreen", account);

            GameObject unlocked = UI("UnlockedCosmeticScreen", prefabs);
            unlocked.Add<UnlockedCosmeticScreen>("messageText", Text("Message", unlocked), "image", UI("Icon", unlocked).AddComponent<Image>());
            Obj("CosmeticUnlocker").Add<CosmeticUnlocker>("CosmeticUnlockedScreen", unlocked);

            TextMeshProUGUI fps = Text("FPSCounter", canvas);
            fps.gameObject.Add<FPSCounter>();
            Obj("FPSCounterEnabler").Add<FPSCounterEnabler>("fpsCounter", fps.GetComponent<FPSCounter>());
            Obj("ScreenTimeout").Add<EnableScreentimeout>();
            PostProcessingObjects();
            Sound(group);

            GameObject loadingScreen = UI("LoadingScreen", canvas);
            Obj("Loading").Add<LoadingScreenShitInTheStartYouKnow>("loadingScreen", loadingScreen);
            var preview = UI("SkinPreview", shop).AddComponent<Image>().gameObject.Add<PreviewCosmetics>("_cosmeticIndex", 1);
            // As the menu's intro animation event does, before the cosmetics load.
            preview.Preview();

            Obj("AchievementManager", null, "AchievementManager").Add<AchievementManager>();
            Obj("PlaytimeCounter", null, "PlaytimeCounter").Add<PlaytimeCounter>();
            Obj("Startup", null, "StartCounter").Add<Startup>();
        }
    }
}
