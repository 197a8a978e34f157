// The Endless scene (build index 1), built in code from the game's components, and Unity's
// PlayerInput for the keyboard.
using Cosmetics;
using FallingObjects;
using Joystick_Pack.Scripts.Joysticks;
using TMPro;
using UnityEngine;
using UnityEngine.Audio;
using UnityEngine.UI;
using static Host.Kit;

namespace Host
{
    public static partial class Scenes
    {
        /// A short-lived effect: particles removed after a second.
        static GameObject Effect(string name, GameObject prefabs)
        {
            GameObject effect = Obj(name, prefabs);
            effect.AddComponent<ParticleSystem>();
            effect.Add<RemoveObjectAfterTime>("_time", 1f);
            return effect;
        }

        /// A falling object: a body without gravity and a trigger box, with its behaviour.
        static GameObject Falling<T>(string name, GameObject prefabs, params object[] fields) where T : CandyBehaviour
        {
            GameObject go = Obj(name, prefabs);
            go.AddComponent<Rigidbody2D>().gravityScale = 0;
            var box = go.AddComponent<BoxCollider2D>();
            box.size = new Vector2(0.6f, 0.6f);
            box.isTrigger = true;
            Wire(go.Add<T>(fields), "_fallSpeed", 1f);
            return go;
        }

        static void FallingObjects(GameObject prefabs)
        {
            GameObject explosion = Effect("Explosion", prefabs);
            ParticleSystem particles = explosion.GetComponent<ParticleSystem>();
            GameObject text = Text("ScoreAddText", prefabs, "+1").gameObject;
            text.Add<RemoveObjectAfterTime>("_time", 1f);

            GameObject coin = Falling<Coin>("Coin", prefabs, "explosion", explosion, "consumption", explosion, "scoreAddText", text);
            GameObject rgb = Obj("RGBEffect", prefabs, "RGBEffect");
            rgb.Add<RGBEffect>("coins", coin, "song", new AudioClip { name = "rgb-music" });
            GameObject score = Falling<SurDodSkalle>("SurDodSkalle", prefabs, "hitPlayer", particles, "explode", particles);
            score.tag = "surdodskalle";

            Obj("FoodSpawner").Add<FoodSpawner>(
                "Dodskalle", score,
                "Lakrits", Falling<Lakrits>("Lakrits", prefabs, "explode", particles),
                "slowmo", Falling<SlowMotion>("SlowMotion", prefabs, "explosion", explosion, "missedExplosion", explosion),
                "heal", Falling<HealBattery>("HealBattery", prefabs, "consume", explosion, "explode", explosion),
                "rgb", Falling<StrangeBattery>("StrangeBattery", prefabs, "rgbEffect", rgb, "rgbConsumption", explosion, "rgbExplosion", explosion));
        }

        static GameObject Player(GameObject prefabs)
        {
            GameObject player = Obj("Player", null, "Player");
            player.transform.position = new Vector2(0, -4);
            var rb = player.AddComponent<Rigidbody2D>();
            player.AddComponent<BoxCollider2D>();
            player.AddComponent<SpriteRenderer>();
            player.AddComponent<Animator>();
            player.AddComponent<SpriteMask>();
            player.Add<MovementScript>("speed", 2f, "rb", rb, "_groundCheckLayers", (LayerMask)(1 << GroundLayer));
            player.AddComponent<KeyboardMovement>();
            player.Add<CosmeticSwitcher>("selectedCosmeticType", CosmeticType.Skin, "effects", true);
            player.Add<PlayerExplosion>("explosion", Effect("PlayerExplosionEffect", prefabs));
            player.Add<InvincibilityFrame>("invincibilityEffect", Obj("InvincibilityEffect", player, null, false));
            player.AddComponent<Lose>();
            return player;
        }

        /// Unity's PlayerInput: the Controls actions sent to the player's KeyboardMovement.
        static void PlayerInput(KeyboardMovement keyboard)
        {
            var controls = new Controls();
            controls.CatchCandy.MoveHorizontal.performed += context => { if (keyboard) keyboard.Move(context); };
            controls.CatchCandy.MoveHorizontal.canceled += context => { if (keyboard) keyboard.Move(context); };
            controls.CatchCandy.Jump.performed += _ => { if (keyboard) keyboard.Jump(); };
            controls.Enable();
            UnityEngine.SceneManagement.SceneManager.sceneUnloaded += _ => controls.Disable();
        }

        /// The on-screen controls: tilt, a joystick and the d-pad with its two layouts.
        static GameObject ControlObjects(GameObject canvas, GameObject prefabs)
        {
            GameObject root = UI("Controls", canvas);
            GameObject tilt = UI("TiltControls", root);
            tilt.AddComponent<TiltInput>();

            GameObject joystickArea = UI("JoystickControls", root);
            GameObject background = UI("JoystickBackground", joystickArea);
            ((RectTransform)background.transform).sizeDelta = new Vector2(200, 200);
            GameObject handle = UI("JoystickHandle", background);
            var joystick = joystickArea.Add<FloatingJoystick>("background", background.transform, "handle", handle.transform);
            joystickArea.Add<JoystickInput>("joystick", joystick);

            GameObject dpad = UI("DpadControls", root);
            var input = dpad.AddComponent<DpadInput>();
            GameObject[] layouts = new GameObject[2];
            for (int i = 0; i < 2; i++)
            {
                layouts[i] = UI("DpadLayout" + (i + 1), prefabs);
                GameObject left = UI("LeftButtons", layouts[i]), right = UI("RightButtons", layouts[i]);
                Button l = Button("Left", left, input, "LeftDown"), r = Button("Right", right, input, "RightDown");
                layouts[i].Add<ApplyControlsSizeAndOpacity>("uiElementsToChangeOpacityOf", new[] { l.GetComponent<Image>(), r.GetComponent<Image>() },
                    "textElementsToChangeOpacityOf", new[] { Text("LeftLabel", left, "<"), Text("RightLabel", right, ">") },
                    "Lbuttons", left, "Rbuttons", right);
            }
            dpad.Add<ControlsHandler>("controls", layouts);
            Obj("ControlsManager").Add<ControlsManager>("controlMethods", new[] { tilt, joystickArea, dpad });
            return root;
        }

        public static void Endless()
        {
            GameObject prefabs = Templates();
            AudioMixerGroup group = Mixer();
            // The pause menu's canvas wakes before the GameManager, so the death screen opens before the run's statistics are sent.
            GameObject pause = UI("PauseMenu", null);
            pause.AddComponent<Canvas>();
            var pauseMenu = pause.AddComponent<PauseMenu>();
            Obj("GameManager", null, "GameManager").AddComponent<GameManager>();
            PostProcessingObjects();
            Obj("SlowMotionEffect").AddComponent<SlowMotionEffect>();

            GameObject arena = Obj("Arena");
            arena.AddComponent<SpriteRenderer>();
            arena.transform.localScale = new Vector3(12, 10, 1);
            GameObject camera = Obj("Main Camera", null, "MainCamera");
            camera.AddComponent<Camera>();
            camera.Add<CameraScript>("arena", arena.GetComponent<SpriteRenderer>());
            camera.Add<shake>("camAnim", camera.AddComponent<Animator>());
            string[] extras = { "Extra1", "Extra2", "Extra3" };
            Obj(extras[0]).AddComponent<SpriteRenderer>().gameObject.Add<SwitchToExtraSprite1>("cosmeticType", CosmeticType.Background);
            Obj(extras[1]).AddComponent<SpriteRenderer>().gameObject.Add<SwitchToExtraSprite2>("cosmeticType", CosmeticType.Background);
            Obj(extras[2]).AddComponent<SpriteRenderer>().gameObject.Add<SwitchToExtraSprite3>("cosmeticType", CosmeticType.Background);

            Ground("Floor", new Vector2(0, -5), new Vector2(40, 1));
            GameObject barrier = Obj("Barrier", null, "barrier");
            barrier.transform.position = new Vector2(0, -9);
            var barrierBox = barrier.AddComponent<BoxCollider2D>();
            barrierBox.size = new Vector2(10000, 1);
            barrierBox.isTrigger = true;
            GameObject player = Player(prefabs);
            PlayerInput(player.GetComponent<KeyboardMovement>());
            FallingObjects(prefabs);

            GameObject wipe = Obj("Wipe", prefabs, "wipe");
            wipe.AddComponent<Wipe>();
            Resources.Register("Wipe", wipe);
            Obj("WipeParent", null, "WipeParent");
            var wipes = Obj("WipeManager").AddComponent<WipeManager>();

            GameObject sound = Sound(group);
            sound.AddComponent<PlayBGMusic>();
            sound.AddComponent<PitchMatchSpeed>();
            Obj("Ambience").AddComponent<AudioSource>().gameObject.AddComponent<PlayEnvironmentEffect>();

            GameObject canvas = UI("Canvas", null);
            canvas.tag = "Canvas";
            canvas.AddComponent<Canvas>();
            GameObject gui = UI("GameGUI", canvas);
            Text("ScoreText", gui).gameObject.AddComponent<ScoreText>();
            Text("HealthCounter", gui).gameObject.AddComponent<HealthCounter>();
            Text("WipesText", gui).gameObject.AddComponent<WipesText>();
            TextMeshProUGUI highscore = Text("Highscore", gui);
            highscore.gameObject.Add<Highscore>("text", highscore);
            Button("WipeButton", gui, wipes, "UserWipe");
            GameObject heart = UI("Heart", prefabs);
            heart.AddComponent<Image>();
            GameObject hearts = UI("Hearts", gui);
            hearts.Add<HeartDisplay>("heartPrefab", heart, "left", UI("HeartsLeft", hearts).transform, "right", UI("HeartsRight", hearts).transform,
                "fullHeart", new Sprite { name = "fullHeart" }, "emptyHeart", new Sprite { name = "emptyHeart" });
            GameObject flash = UI("DamageFlash", prefabs);
            flash.Add<RemoveObjectAfterTime>("_time", 0.5f);
            UI("DamageVignette", canvas).Add<global::Vignette>("vignette", flash);
            UI("SlowMoVignette", canvas).AddComponent<Image>().gameObject.AddComponent<SlowMoVignette>();
            Text("PlayerLabel", canvas, "you").gameObject.Add<UIFollowPlayer>("playerPivot", player.transform);
            GameObject controls = ControlObjects(gui, prefabs);

            GameObject pauseUI = UI("PauseMenuUI", pause, false);
            Button("Resume", pauseUI, pauseMenu, "Resume");
            Button("PauseSettings", pauseUI, pauseMenu, "OpenSettings");
            GameObject quit = UI("QuitConfirm", pause, false), restart = UI("RestartConfirm", pause, false);
            Button("QuitButton", pauseUI, quit, "SetActive", true).onClick.AddPersistentListener(pauseUI, "SetActive", false);
            Button("RestartButton", pauseUI, restart, "SetActive", true).onClick.AddPersistentListener(pauseUI, "SetActive", false);
            Button("YesQuit", quit, pauseMenu, "YesQuit");
            Button("YesRestart", restart, pauseMenu, "YesRestart");
            Button("NoQuit", quit, pauseMenu, "BackToPauseMenu");
            Button("NoRestart", restart, pauseMenu, "BackToPauseMenu");
            Button("PauseButton", gui, pauseMenu, "PauseGame");
            GameObject settings = SettingsPrefab(prefabs, pause, out GameObject tiltConfiguration, out GameObject tiltCalibration);

            GameObject death = UI("DeathScreen", canvas, false);
            var money = Text("Money", death).gameObject.AddComponent<Money>();
            var shower = Text("DeathScore", death).gameObject.AddComponent<DeathScoreShower>();
            GameObject adButton = Button("AdButton", death).gameObject;
            GameObject ads = Obj("AdsManager");
            ads.AddComponent<AudioSource>();
            var adsManager = ads.Add<AdsManager>("deathScoreShower", shower, "money", money, "adButton", adButton,
                "coinsAnimator", money.gameObject.AddComponent<Animator>(), "textAnimator", shower.gameObject.AddComponent<Animator>());
            death.Add<ScoreScript>("pauseMenu", pauseMenu, "gameGUI", gui);
            death.AddComponent<Highscores>();
            death.AddComponent<UploadNewHighscore>();
            death.Add<LoadAdvertisement>("adsManager", adsManager);
            Button("Restart", death, death.GetComponent<ScoreScript>(), "RestartScene");
            Button<QUIT>("MainMenuButton", death, "Quit");
            OnlineDeathScreen(death, prefabs);

            Wire(pauseMenu, "pauseMenuUI", pauseUI, "pauseBackground", UI("PauseBackground", pause, false), "quitConfirm", quit,
                "restartConfirm", restart, "UISettings", settings, "deathScreen", death, "controls", controls,
                "player", player, "TiltConfiguration", tiltConfiguration, "TiltCalibration", tiltCalibration, "gameGUI", gui);

            GameObject tutorial = UI("Tutorial", canvas);
            tutorial.Add<Tutorial>("TiltAnimation", Text("TiltAnimation", tutorial, "Tilt the phone to move", false).gameObject,
                "tutorialText1", Text("TutorialText1", tutorial, "Catch the green batteries", false).gameObject,
                "tutorialText2", Text("TutorialText2", tutorial, "Dodge the liquorice", false).gameObject,
                "tutorialText3", Text("TutorialText3", tutorial, "Wipe to clear the screen", false).gameObject,
                "haveFunText", Text("HaveFunText", tutorial, "Have fun!", false).gameObject);
            GameObject firstTime = Text("FirstTimeScreen", canvas, "Welcome! Catch the batteries", false).gameObject;
            firstTime.AddComponent<Animator>();
            var first = canvas.Add<FirstTime>("FirstTimeScreen", firstTime,
                "FirstTimeScreenP2", Text("FirstTimeScreenP2", canvas, "Tap Close to start", false).gameObject);
            Button("Close", firstTime, first, "Close");
            Obj("PermSlowMo").AddComponent<PermSlowMo>().enabled = false;
        }
    }
}
