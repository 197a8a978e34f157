/*
 * Drives the main menu through launches seeded with saved preferences and through scripted clicks.
 * It then checks preferences, active screens, UI text and the audio mixer. Prefs writes the JSON
 * preference file at the path that Launch hands over. In that file each key holds an object tagged
 * "i", "f" or "s" for an int, float or string value. Preferences survive Relaunch, so several
 * tests save something, restart, and check that it comes back.
 */
using System.IO;
using System.Linq;
using Cosmetics;
using UnityEngine;
using UnityEngine.Audio;
using UnityEngine.SceneManagement;
using Xunit;
using static Tests.Game;

namespace Tests
{
    public class MenuTests
    {
        /// <summary>
        /// Given as the callback to Launch, so the file is in place before the game reads it.
        /// </summary>
        static void Prefs(string path, string json) => File.WriteAllText(path, json);

        [Fact]
        public void RelaunchCountsStartAndAppliesSavedSettings()
        {
            // Each launch adds one to "starts", so the saved 4 reads back as 5. The saved window
            // mode, resolution, frame cap index and music volume are applied at launch; cap index
            // 5 gives a target of 60 fps.
            Launch(p => Prefs(p, "{\"starts\":{\"i\":4},\"windowMode\":{\"i\":1},\"resolutionWidth\":{\"i\":1920},\"resolutionHeight\":{\"i\":1080},\"fpsCap\":{\"i\":5},\"MusicVolume\":{\"f\":-3}}"));
            Assert.Equal(5, PlayerPrefs.GetInt("starts"));
            Assert.Equal(-3f, PlayerPrefs.GetFloat("MusicVolume"));
            Assert.True(Screen.fullScreen);
            Assert.Equal(1920, Screen.width);
            Assert.Equal(60, Application.targetFrameRate);

            // This goes from the menu into a level and quits back to scene 0. The objects carrying
            // the StartCounter, AchievementManager and PlaytimeCounter tags must each exist only
            // once afterwards, so returning to the menu does not duplicate them.
            Do("click Endless", "click PlayPlatformer", "click QuitButton", "wait 0.1");
            Assert.Equal(0, SceneManager.GetActiveScene().buildIndex);
            Assert.Single(GameObject.FindGameObjectsWithTag("StartCounter"));
            Assert.Single(GameObject.FindGameObjectsWithTag("AchievementManager"));
            Assert.Single(GameObject.FindGameObjectsWithTag("PlaytimeCounter"));
            Assert.False(Active("LoadingScreen"));
        }

        [Fact]
        public void MenuButtonsOpenTheirScreensAndBackReturns()
        {
            Launch();
            // Each tuple is a menu button, the screen it opens, and that screen's back button.
            // Opening a screen hides MainMenu, and going back reverses both.
            foreach (var (open, screen, back) in new[] { ("Endless", "EndlessScreen", "EndlessBack"), ("Skins", "CustomizationScreen", "ShopBack"),
                ("Statistics", "StatisticsScreen", "StatisticsBack"), ("Credits", "CreditsScreen", "CreditsBack"), ("Account", "AccountScreen", "AccountBack") })
            {
                Do("click " + open);
                Assert.True(Active(screen));
                Assert.False(Active("MainMenu"));
                Do("click " + back);
                Assert.False(Active(screen));
                Assert.True(Active("MainMenu"));
            }
            Do("click SettingsButton");
            GameObject settings = GameObject.Find("Settings(Clone)");
            // Settings is instantiated as a clone on first open. Opening it again after Save must
            // return the very same object, not a second copy.
            Do("click Save", "click SettingsButton");
            Assert.Same(settings, GameObject.Find("Settings(Clone)"));
            Do("click Save", "click Credits");
            // Printed captures the console output of the click, and the link button is checked by
            // the URL it logs as opened.
            Assert.Contains("open url: https://game.example/credits", Printed(() => Do("click Link")));
            Do("click CreditsBack");
            Assert.Contains("open url: https://game.example\n", Printed(() => Do("click Website")));
            Do("click Quit");
            // The Quit button sets the engine's quit flag.
            Assert.True(Engine.quit);
        }

        [Fact]
        public void ShopPagesLabelsAndBuysWithConfirmation()
        {
            // Starting with 30 coins is enough to reach the "not enough money" case below.
            Launch(p => Prefs(p, "{\"money\":{\"i\":30}}"));
            Do("click Skins");
            // The default skin is already equipped, so the equip button is disabled.
            Assert.Equal("Equipped", Text("SkinEquipLabel"));
            Assert.False(GameObject.Find("SkinEquip").GetComponent<UnityEngine.UI.Button>().interactable);
            Do("click SkinPrevious");
            Assert.Equal("Tired Robot", Text("SkinTitle"));
            Assert.Equal("Locked", Text("SkinEquipLabel"));
            // Clicking a locked skin swaps the label for its unlock condition rather than buying
            // it.
            Do("click SkinEquip");
            Assert.Equal("Jump 1000 times", Text("SkinEquipLabel"));
            Do("click SkinNext", "click SkinNext");
            Assert.Equal("100 coins", Text("SkinEquipLabel"));
            // With 30 coins the 100-coin skin can't be bought. The warning reverts to the price
            // after about 2 s, so 2.1 s is waited.
            Do("click SkinEquip");
            Assert.Equal("Not enough money", Text("SkinEquipLabel"));
            Do("wait 2.1");
            Assert.Equal("100 coins", Text("SkinEquipLabel"));

            PlayerPrefs.SetInt("money", 130);
            // A purchase takes two clicks: the first asks for confirmation, the second pays. 130 −
            // 100 leaves 30, the skin is marked owned, and the purchase count goes to 2.
            Do("click SkinEquip");
            Assert.Equal("Are you sure?", Text("SkinEquipLabel"));
            Do("click SkinEquip");
            Assert.Equal(30, PlayerPrefs.GetInt("money"));
            Assert.Equal(1, PlayerPrefs.GetInt("Skinrobot"));
            Assert.Equal(2, PlayerPrefs.GetInt("totalPurchasedSkin"));
            Assert.Equal("Equip", Text("SkinEquipLabel"));
            // A third click equips the owned skin as index 1, and the preview image switches to
            // its sprite.
            Do("click SkinEquip");
            Assert.Equal(1, PlayerPrefs.GetInt("equippedSkin"));
            Assert.Equal("Equipped", Text("SkinEquipLabel"));
            Assert.Equal("robot", GameObject.Find("SkinPreview").GetComponent<UnityEngine.UI.Image>().sprite.name);
        }

        [Fact]
        public void BackgroundShopPagesBuysAndEquipsWithTheVideo()
        {
            Launch(p => Prefs(p, "{\"money\":{\"i\":200}}"));
            var video = Find<UnityEngine.Video.VideoPlayer>();
            Assert.Equal("bg-video", video.clip.name);
            // Paging to an unowned background previews its video. Leaving the shop restores the
            // equipped video.
            Do("click Skins", "click BackgroundNext");
            Assert.Equal(("Lab", "Idle"), (Text("BackgroundTitle"), Text("SkinTitle")));
            Assert.Equal("lab-video", video.clip.name);
            Do("click ShopBack");
            Assert.Equal("bg-video", video.clip.name);
            Assert.True(Active("MainMenu"));
            // The three clicks are confirm, buy and equip. From 200 coins, 150 are spent, leaving
            // 50. The lab background is owned and equipped as index 1, so its video stays after
            // leaving the shop.
            Do("click Skins", "click BackgroundEquip", "click BackgroundEquip", "click BackgroundEquip", "click ShopBack");
            Assert.Equal((50, 1, 1), (PlayerPrefs.GetInt("money"), PlayerPrefs.GetInt("Backgroundlab"), PlayerPrefs.GetInt("equippedBackground")));
            Assert.Equal("lab-video", video.clip.name);
        }

        [Fact]
        public void UnlockScreensShowOnceEachFourSecondsApart()
        {
            Launch();
            // The debug counters reach both unlock thresholds, and the unlock screens only show on
            // the next launch.
            Do("debugStuff.SetDeaths 100", "debugStuff.SetJumps 1000");
            Relaunch();
            var screen = Find<UnlockedCosmeticScreen>();
            // The two unlock screens queue: the deaths one shows first and the jumps one replaces
            // it after 4 s. After another 4 s none remain.
            Assert.Equal("You died 100 times and unlocked Evil Robot!", screen.GetComponentInChildren<TMPro.TextMeshProUGUI>().text);
            Do("wait 4.1");
            Assert.Equal("You jumped 1000 times and unlocked Tired Robot!", Find<UnlockedCosmeticScreen>().GetComponentInChildren<TMPro.TextMeshProUGUI>().text);
            Assert.Equal("tiredrobot", GameObject.Find("Icon").GetComponent<UnityEngine.UI.Image>().sprite.name);
            Do("wait 4.1");
            Assert.Null(Find<UnlockedCosmeticScreen>());
            Relaunch();
            // Each unlock screen is shown once; a further relaunch shows neither.
            Assert.Null(Find<UnlockedCosmeticScreen>());
        }

        [Fact]
        public void SettingsShowSaveAndReachTheMixerAndRendering()
        {
            Launch(p => Prefs(p, "{\"SFXVolume\":{\"f\":-10}}"));
            Do("click SettingsButton");
            Assert.Equal(-10f, GameObject.Find("SFXVolume").GetComponent<UnityEngine.UI.Slider>().value);
            var resolutions = GameObject.Find("Resolution").GetComponent<TMPro.TMP_Dropdown>();
            // The resolution list holds three entries, and index 2 is selected on this launch.
            Assert.Equal(new[] { "2400x1080", "1920x1080", "1280x720" }, resolutions.options.Select(o => o.text));
            Assert.Equal(2, resolutions.value);

            Do("click ResetSave");
            Assert.True(Active("ResetSaveMenu"));
            Do("click ResetNo");
            AudioMixer mixer = SoundManager.audioMixer;
            // The set commands call the settings handlers directly, so the mixer, render pipeline
            // asset, frame rate and FPS counter can be checked before anything is saved.
            Do("set Settings.windowMode 1");
            Assert.True(Screen.fullScreen);
            Do("set Settings.music -40", "set Settings.sfx -20", "set Settings.renderScale 0.8", "set Settings.fpsCap 6", "set Settings.showFPSToggle true");
            mixer.GetFloat("musicvolume", out float music);
            mixer.GetFloat("sfxvolume", out float sfx);
            // Music set to −40 reads −80 on the mixer, while SFX at −20 reads −20.
            Assert.Equal((-80f, -20f), (music, sfx));
            Assert.Equal(0.8f, ((UnityEngine.Rendering.Universal.UniversalRenderPipelineAsset)UnityEngine.Rendering.GraphicsSettings.renderPipelineAsset).renderScale);
            // Cap index 6 gives 30 fps; at launch, index 5 gave 60.
            Assert.Equal(30, Application.targetFrameRate);
            Assert.True(Active("FPSCounter"));

            // Save writes the volumes to preferences and returns to MainMenu. The relaunch then
            // shows that the slider and frame cap dropdown reload them.
            Do("click Save");
            Assert.Equal(-80f, PlayerPrefs.GetFloat("MusicVolume"));
            Assert.Equal(-20f, PlayerPrefs.GetFloat("SFXVolume"));
            Assert.True(Active("MainMenu"));
            Relaunch();
            Do("click SettingsButton");
            Assert.Equal(-20f, GameObject.Find("SFXVolume").GetComponent<UnityEngine.UI.Slider>().value);
            Assert.Equal(6, GameObject.Find("FPSCap").GetComponent<TMPro.TMP_Dropdown>().value);
        }

        [Fact]
        public void ResetSaveKeepsSettingsAndReloadsMenu()
        {
            // This seeds both kinds of data: values a reset must keep (account, highscore,
            // controls, shown-unlock flags, launch count, volume) and progress it must clear
            // (money, owned skins, deaths, equipped skin).
            Launch(p => Prefs(p, "{\"money\":{\"i\":300},\"username\":{\"s\":\"bob\"},\"HighScore\":{\"f\":42},\"controlMethod\":{\"i\":2},\"tiltSensitivity\":{\"f\":5},\"Skincrown\":{\"i\":1},\"deaths\":{\"i\":7},\"Showed200PointUnlockScreen\":{\"i\":1},\"equippedSkin\":{\"i\":3},\"starts\":{\"i\":2},\"MusicVolume\":{\"f\":-9}}"));
            Do("click SettingsButton", "click ResetSave", "click ResetYes");
            Assert.True(Active("ResetLoadingScreen(Clone)"));
            // The kept keys survive unchanged.
            Assert.Equal(("bob", 42f, 2, 5f, 2), (PlayerPrefs.GetString("username"), PlayerPrefs.GetFloat("HighScore"),
                PlayerPrefs.GetInt("controlMethod"), PlayerPrefs.GetFloat("tiltSensitivity"), PlayerPrefs.GetInt("Showed200PointUnlockScreen")));
            // Money, bought skins and deaths are cleared. The default skin and background are
            // owned again, and the equipped skin goes back to 0.
            Assert.Equal((0, 0, 0, 1, 1), (PlayerPrefs.GetInt("money"), PlayerPrefs.GetInt("Skincrown"), PlayerPrefs.GetInt("deaths"),
                PlayerPrefs.GetInt("Skinidle"), PlayerPrefs.GetInt("Backgroundbg")));
            Assert.Equal(0, PlayerPrefs.GetInt("equippedSkin"));
            Do("wait 1.6");
            // The reset reloads the menu behind a loading screen within 1.6 s. "starts" goes from
            // 2 to 4, one for the launch and one for the reload, and the volume is untouched.
            Assert.Equal((4, -9f), (PlayerPrefs.GetInt("starts"), PlayerPrefs.GetFloat("MusicVolume")));
            Assert.False(Active("ResetLoadingScreen(Clone)"));
            Assert.True(Active("MainMenu"));
        }

        [Fact]
        public void ControlChoiceAndTiltSetup()
        {
            Launch(p => Prefs(p, "{\"tiltSensitivity\":{\"f\":6.5},\"tiltDeadzone\":{\"f\":0.15}}"));
            // Choosing control method 1 stores it and hides the Configure button. Going back to
            // method 0 with Controls2 selected shows Configure, stores 2 and moves the selection
            // marker.
            Do("click SettingsButton", "set ControlsSelector.controlsDropdown 1");
            Assert.Equal(1, PlayerPrefs.GetInt("controlMethod"));
            Assert.False(Active("Configure"));
            Do("set ControlsSelector.controlsDropdown 0", "click Controls2");
            Assert.True(Active("Configure"));
            Assert.Equal(2, PlayerPrefs.GetInt("controls"));
            Assert.True(Active("Controls2Selected"));
            Assert.False(Active("Controls1Selected"));

            // Opening the tilt panel fills both sliders from the saved values. Moving a slider
            // writes its preference at once, without a Save.
            Do("click Configure");
            Assert.Equal((6.5f, 0.15f), (GameObject.Find("TiltSensitivity").GetComponent<UnityEngine.UI.Slider>().value, GameObject.Find("TiltDeadzone").GetComponent<UnityEngine.UI.Slider>().value));
            Assert.Equal(6.5f, PlayerPrefs.GetFloat("tiltSensitivity"));
            Do("set TiltConfiguration.sensitivity 6", "set TiltConfiguration.deadzone 0.2");
            Assert.Equal((6f, 0.2f), (PlayerPrefs.GetFloat("tiltSensitivity"), PlayerPrefs.GetFloat("tiltDeadzone")));

            Do("tilt 0.3");
            Do("click Calibrate");
            // Calibration runs with the time scale at zero, and its countdown must still advance.
            // One second in it reads "4".
            Time.timeScale = 0;
            Do("wait 1.05");
            Assert.Equal("4", Text("CalibrationTimer"));
            Do("wait 4.1");
            // After the countdown, the simulated tilt of 0.3 is stored as the offset and shown.
            // The panel closes about 2 s later.
            Assert.Equal(0.3f, PlayerPrefs.GetFloat("CalibratedTilt"));
            Assert.Equal("Done! (offset: 0.3)", Text("CalibrationTimer"));
            Do("wait 2");
            Assert.False(Active("TiltCalibration"));
            Do("click ResetCalibration", "click TiltBack");
            // ResetCalibration deletes the stored offset rather than setting it to zero.
            Assert.False(PlayerPrefs.HasKey("CalibratedTilt"));
            Assert.False(Active("TiltConfiguration"));
        }

        [Fact]
        public void LocalStatisticsShowSavedCounters()
        {
            Launch(p => Prefs(p, "{\"playTime\":{\"f\":90000},\"starts\":{\"i\":8},\"totalJumps\":{\"i\":55},\"deaths\":{\"i\":4},\"totalMoney\":{\"i\":90}}"));
            Do("click Statistics");
            // 90000 s is 25 hours, and launches read 9 because this launch adds one to the saved
            // 8.
            Assert.Equal(new[] { "25h", "9", "55", "4", "90" }, new[] { "PlayTime", "Launches", "Jumps", "Deaths", "EarnedCoins" }.Select(Text));
            PlayerPrefs.SetFloat("playTime", 150);
            Do("click StatisticsBack", "click Statistics");
            // Reopening re-reads the counters: 150 s shows as whole minutes, "2m".
            Assert.Equal("2m", Text("PlayTime"));
        }

        [Fact]
        public void SoundAndScreenHelpers()
        {
            Launch(p => Prefs(p, "{\"SFXVolume\":{\"f\":-40}}"));
            AudioMixer mixer = SoundManager.audioMixer;
            // The launch applies the saved SFX volume, and a saved −40 puts the mixer's sfx value
            // at −80.
            Assert.Equal(-1050f, mixer.values["reverb"]);
            Assert.Equal(-80f, mixer.values["sfxvolume"]);
            Assert.Equal(1f, mixer.values["pitch"]);
            Assert.Equal("Highscore:0", Text("Highscore"));
            // These play the click sounds; the Settings menu click must play its source exactly
            // once.
            Do("ClickedButtonSound.PlaySound", "click SettingsButton", "Settings.MenuClick");
            Assert.Equal(1, GameObject.Find("MenuClick").GetComponent<AudioSource>().plays);
            Do("click Save");
            Assert.Equal("ButtonClick", GameObject.Find("ButtonSound").GetComponent<AudioSource>().lastOneShot.name);
            Assert.Equal(SleepTimeout.SystemSetting, Screen.sleepTimeout);

            // The safe area runs from 64 to 64 + 1152 = 1216. On a 1280-wide screen that gives
            // horizontal anchors of 64/1280 = 0.05 and 1216/1280 = 0.95.
            Screen.safeArea = new Rect(64, 0, 1152, 720);
            Do("wait 0.05");
            var panel = (RectTransform)GameObject.Find("SafeArea").transform;
            Assert.Equal(0.05f, panel.anchorMin.x, 3);
            Assert.Equal(0.95f, panel.anchorMax.x, 3);
            Assert.Equal(10f, ((RectTransform)GameObject.Find("Money").transform).sizeDelta.x);
            // Half a second after the counter is shown, it reports 240.
            Do("click SettingsButton", "set Settings.showFPSToggle true", "click Save", "wait 0.5");
            Assert.Equal("240", Text("FPSCounter"));
            Do("click Skins");
            ((RectTransform)GameObject.Find("CustomizationScreen").transform).sizeDelta = new Vector2(800, 500);
            Do("wait 0.05");
            Assert.Equal(500f, ((RectTransform)GameObject.Find("BackgroundPreview").transform).sizeDelta.y);
        }
    }
}
