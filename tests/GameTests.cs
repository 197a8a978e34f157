/*
 * End-to-end tests that play the game through the Game helpers. Each test starts from a save file
 * of its own, written by PlayEndless or Launch with just the values it needs. It then drives the
 * game with host commands passed to Do, such as clicks, keys, touches, tilt and waits. Finally it
 * reads scene objects, PlayerPrefs, Time and the audio mixer. Time, Screen, the save path and
 * other engine state are static, so every test relaunches before it checks anything, and the
 * helpers' assembly attribute keeps the tests from running in parallel.
 */
using System.Linq;
using TMPro;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;
using static Tests.Game;

namespace Tests
{
    public class GameTests
    {
        [Fact]
        public void ScenesLoadAndRestartFresh()
        {
            // PlayEndless passes the first-time screen, so the Endless scene is active at once and
            // the screen is kept from sleeping during play.
            PlayEndless();
            Assert.Equal("Endless", SceneManager.GetActiveScene().name);
            Assert.Equal(SleepTimeout.NeverSleep, Screen.sleepTimeout);
            // Kept to show that confirming a restart from the pause menu builds a new GameManager.
            GameManager first = Manager;
            // The half-second wait lets the pause menu come up before Restart is clicked; the
            // restart must also put timeScale back from the paused 0 to 1.
            Do("key <Keyboard>/escape", "wait 0.5", "click RestartButton", "click YesRestart", "wait 0.1");
            Assert.NotSame(first, Manager);
            Assert.Equal(1f, Time.timeScale);
            Die();
            // Restart on the death screen likewise starts a run that is not over.
            Do("click Restart", "wait 0.1");
            Assert.False(Manager.GameOver);
            // Quit hides the pause menu and its buttons behind a confirmation; NoQuit must bring
            // the menu back and close the confirmation.
            Do("key <Keyboard>/escape", "wait 0.5", "click QuitButton");
            Assert.False(Active("PauseMenuUI") || Active("Resume") || Active("RestartButton"));
            Do("click NoQuit");
            Assert.True(Active("PauseMenuUI") && !Active("QuitConfirm"));
            // Confirming returns to build index 0 and hands the sleep timeout back to the system
            // setting.
            Do("click QuitButton", "click YesQuit", "wait 0.1");
            Assert.Equal(0, SceneManager.GetActiveScene().buildIndex);
            Assert.Equal(SleepTimeout.SystemSetting, Screen.sleepTimeout);
            // Offline, the two leaderboards shown (the Endless menu's, the death screen's) report the failed request.
            Assert.Equal(2, Engine.exceptions);
        }

        [Fact]
        public void GameOverUnlocksSkinsOnceAndRearmsShownScreens()
        {
            // Saved values: 999 total jumps, 98 deaths and the 200-point unlock-screen flag at 2.
            PlayEndless(",\"totalJumps\":{\"i\":999},\"deaths\":{\"i\":98},\"Showed200PointUnlockScreen\":{\"i\":2}");
            // A score of 199 ends the first run with still only the starting skin owned.
            Manager.AddScore(199);
            Die();
            Assert.Equal(1, PlayerPrefs.GetInt("totalPurchasedSkin"));
            Do("click Restart", "wait 0.1");
            // The second run reaches 400 points and adds one jump, and its death makes 100 deaths;
            // after it all four remaining skins are owned, five counting the starting one.
            Manager.AddScore(400);
            Manager.jumps = 1;
            Die();
            Assert.Equal(new[] { 1, 1, 1, 1 }, new[] { "Skintrol", "Skincrown", "Skinevilrobot", "Skintiredrobot" }.Select(k => PlayerPrefs.GetInt(k)));
            Assert.Equal(5, PlayerPrefs.GetInt("totalPurchasedSkin"));
            // That run also resets the unlock-screen flag from 2 to 0.
            Assert.Equal(0, PlayerPrefs.GetInt("Showed200PointUnlockScreen"));
            Do("click Restart", "wait 0.1");
            // A third run at 400 unlocks nothing new: the count stays at 5, so each unlock is
            // counted once.
            Manager.AddScore(400);
            Die();
            Assert.Equal(5, PlayerPrefs.GetInt("totalPurchasedSkin"));
            // Back on the main menu the unlock screen names the 200-point skin.
            Do("click MainMenuButton", "wait 0.1");
            Assert.Equal("You got 200 points and unlocked Trol!", Find<UnlockedCosmeticScreen>().GetComponentInChildren<TextMeshProUGUI>().text);
        }

        [Fact]
        public void EquippedCosmeticsDressThePlayerAndScene()
        {
            // Index 1 in the sorted lists is robot for skins and lab for backgrounds; the animated
            // skin keeps the Animator, whose state is the skin's name.
            PlayEndless(",\"equippedSkin\":{\"i\":1},\"equippedBackground\":{\"i\":1}");
            var animator = Player.GetComponent<Animator>();
            Assert.True(animator.enabled);
            Assert.Equal("robot", animator.state);
            // The background decorations, music and ambience all come from the lab set.
            Assert.Equal(new[] { "lab-extra1", "lab-extra2", "lab-extra3" }, new[] { "Extra1", "Extra2", "Extra3" }.Select(n => GameObject.Find(n).GetComponent<SpriteRenderer>().sprite.name));
            var music = GameObject.Find("SoundManager").GetComponent<AudioSource>();
            Assert.True(music.isPlaying);
            Assert.Equal("lab-music", music.clip.name);
            Assert.Equal("lab-ambience", GameObject.Find("Ambience").GetComponent<AudioSource>().clip.name);
            // Moving left mirrors the animated skin by setting localScale.x to -1.
            Do("key <Keyboard>/a");
            Assert.Equal(-1f, Player.transform.localScale.x);

            // Index 2 is trol, a still sprite: the Animator is off, the sprite is set by name and
            // moving left leaves the scale at 1.
            PlayEndless(",\"equippedSkin\":{\"i\":2}");
            Assert.False(Player.GetComponent<Animator>().enabled);
            Assert.Equal("trol", Player.GetComponent<SpriteRenderer>().sprite.name);
            Do("key <Keyboard>/a");
            Assert.Equal(1f, Player.transform.localScale.x);
        }

        [Fact]
        public void ChosenControlsAreTheOnlyOnesActiveWithSavedLayout()
        {
            // controlMethod 2 selects the D-pad and controls 2 its second layout.
            PlayEndless(",\"controlMethod\":{\"i\":2},\"controls\":{\"i\":2},\"UISize\":{\"f\":1.2},\"UIOpacity\":{\"f\":0.3}");
            Assert.Equal((false, false, true), (Active("TiltControls"), Active("JoystickControls"), Active("DpadControls")));
            // Layouts are made from prefabs, hence the (Clone) names; only the chosen one exists.
            Assert.True(Active("DpadLayout2(Clone)"));
            Assert.False(Active("DpadLayout1(Clone)"));
            // UIOpacity 0.3 becomes the buttons' alpha and UISize 1.2 the button group's scale.
            Assert.Equal(0.3f, GameObject.Find("Left").GetComponent<UnityEngine.UI.Image>().color.a);
            Assert.Equal(1.2f, GameObject.Find("LeftButtons").transform.localScale.x);
            // Holding right for 0.2 s carries the player past x 0.5.
            Do("DpadInput.RightDown", "wait 0.2");
            Assert.True(Player.transform.position.x > 0.5f);
            // Releasing right and pressing left turns the horizontal velocity negative within 0.05
            // s.
            Do("DpadInput.RightUp", "DpadInput.LeftDown", "wait 0.05");
            Assert.True(Player.GetComponent<Rigidbody2D>().velocity.x < 0);
        }

        [Fact]
        public void CatchingDodgingAndHealingFollowTheRules()
        {
            PlayEndless();
            // gameSpeed follows the timer after one step: 2.75 at a timer of 15, to one decimal.
            Manager.Timer = 15;
            Do("wait 0.02");
            Assert.Equal(2.75f, Manager.gameSpeed, 1);
            // A Dodskalle spawned on the player is caught, giving one point and updating the score
            // text.
            Spawn("Dodskalle", Player.transform.position);
            Do("wait 0.1");
            Assert.Equal(1, Manager.Score);
            Assert.Equal("Score: 1", Text("ScoreText"));

            // One spawned away from the player falls at the game speed, 2.75 downward, and once it
            // is gone the player has lost one of three health.
            GameObject falling = Spawn("Dodskalle", new Vector2(4, 0));
            Assert.Equal(-2.75f, falling.GetComponent<Rigidbody2D>().velocity.y, 1);
            Engine.RunUntil(() => !falling);
            Assert.Equal(2, Manager.HealthSystem.GetHP());
            // The hit spawns a damage flash, grants invincibility and empties the third heart,
            // index 2.
            Assert.True(Active("DamageFlash(Clone)"));
            Assert.True(Manager.invicibilityFrame);
            Assert.Equal("emptyHeart", GameObject.Find("HeartsLeft").transform.GetChild(2).GetComponent<UnityEngine.UI.Image>().sprite.name);
            // A Lakrits caught during the invincibility does no damage.
            Spawn("Lakrits", Player.transform.position);
            Do("wait 0.1");
            Assert.Equal(2, Manager.HealthSystem.GetHP());
            // Three seconds later the invincibility has ended, and a caught Lakrits costs one
            // health, from 2 to 1.
            Do("wait 3");
            Assert.False(Manager.invicibilityFrame);
            Spawn("Lakrits", Player.transform.position);
            Do("wait 0.1");
            Assert.Equal("Health: 1", Text("HealthCounter"));

            // Three heals stacked 0.2 apart are all caught, taking health from 1 to 4, past the
            // starting three, and the heart row grows to four.
            Spawn("heal", Player.transform.position);
            Spawn("heal", Player.transform.position + new Vector3(0, 0.2f));
            Spawn("heal", Player.transform.position + new Vector3(0, 0.4f));
            Do("wait 0.1");
            Assert.Equal(4, Manager.HealthSystem.GetHP());
            Assert.Equal(4, GameObject.Find("HeartsLeft").transform.childCount);

            // Of two Dodskalles at the same height, the one with a Lakrits just above it is gone
            // after 0.1 s while the other remains, and health stays at 4.
            GameObject other = Spawn("Dodskalle", new Vector2(3, 3));
            GameObject score = Spawn("Dodskalle", new Vector2(-3, 3));
            Spawn("Lakrits", new Vector2(-3, 3.2f));
            Do("wait 0.1");
            Assert.True(other && !score);
            Assert.Equal(4, Manager.HealthSystem.GetHP());
        }

        [Fact]
        public void LosingAllHealthEndsTheRun()
        {
            // Three hits end the run: the player is removed with an explosion, the in-run texts
            // and GameGUI go away, and the death screen shows.
            PlayEndless();
            Die();
            Assert.True(Manager.GameOver);
            Assert.Null(GameObject.FindGameObjectWithTag("Player"));
            Assert.True(Active("PlayerExplosionEffect(Clone)"));
            Assert.False(Active("ScoreText") || Active("HealthCounter"));
            Assert.True(Active("DeathScreen"));
            Assert.False(Active("GameGUI"));
        }

        [Fact]
        public void KeyboardTiltJoystickAndJumpMoveThePlayer()
        {
            // controlMethod 1 is the setting under which the touch drags below steer the player.
            PlayEndless(",\"controlMethod\":{\"i\":1}");
            // A timer of 0 gives the base game speed; full horizontal speed is twice that.
            Manager.Timer = 0;
            Do("wait 0.02");
            float speed = Manager.gameSpeed * 2f;
            // Pressed directly rather than through Do, so the velocity is read with no time having
            // passed.
            UnityEngine.InputSystem.InputAction.Press("<Keyboard>/d");
            Assert.Equal(speed, Player.GetComponent<Rigidbody2D>().velocity.x, 1);
            // A jump gives upward velocity; a second space press while airborne is not counted, so
            // jumps stays 1.
            Do("release <Keyboard>/d", "key <Keyboard>/space", "wait 0.05");
            Assert.True(Player.GetComponent<Rigidbody2D>().velocity.y > 0);
            Do("key <Keyboard>/space");
            Do("wait 1");
            Assert.Equal(1, Manager.jumps);

            // Dragging 50 pixels gives full speed and 20 pixels gives 0.4, that is 20 / 50;
            // lifting the touch stops the player.
            Do("touch down 300 300", "touch drag 350 300");
            Assert.Equal(1f, Player.GetComponent<Rigidbody2D>().velocity.x / (Manager.gameSpeed * 2f), 1);
            Do("touch drag 320 300");
            Assert.Equal(0.4f, Player.GetComponent<Rigidbody2D>().velocity.x / (Manager.gameSpeed * 2f), 1);
            Do("touch up 320 300");
            Assert.Equal(0f, Player.GetComponent<Rigidbody2D>().velocity.x);
            // The run's one jump is added to the saved total at death.
            Die();
            Assert.Equal(1, PlayerPrefs.GetInt("totalJumps"));

            // The expected ratios match (tilt - 0.1) × 4: 0.2 gives 0.1 × 4 = 0.4, 0.13 gives
            // 0.03, inside the 0.05 dead zone, so 0, and 0.9 gives 3.2, capped at 1.
            PlayEndless(",\"CalibratedTilt\":{\"f\":0.1},\"tiltSensitivity\":{\"f\":4},\"tiltDeadzone\":{\"f\":0.05}");
            Do("tilt 0.2");
            Assert.Equal(0.4f, Player.GetComponent<Rigidbody2D>().velocity.x / (Manager.gameSpeed * 2f), 1);
            Do("tilt 0.13");
            Assert.Equal(0f, Player.GetComponent<Rigidbody2D>().velocity.x);
            Do("tilt 0.9");
            Assert.Equal(1f, Player.GetComponent<Rigidbody2D>().velocity.x / (Manager.gameSpeed * 2f), 1);
        }
    }

    public class GameEffectTests
    {
        /// <summary>
        /// Reads the override of the given type from the Global Volume's profile so that tests can
        /// check its values.
        /// </summary>
        static T Effect<T>() where T : UnityEngine.Rendering.VolumeComponent
        {
            GameObject.Find("Global Volume").GetComponent<UnityEngine.Rendering.Volume>().profile.TryGet(out T c);
            return c;
        }

        [Fact]
        public void WipeClearsFallingObjectsWithTheirEffects()
        {
            // The three objects are spawned away from the player, so only the wipe reaches them.
            PlayEndless(",\"money\":{\"i\":5}");
            Spawn("Dodskalle", new Vector2(3, 3));
            Spawn("heal", new Vector2(-3, 3));
            Spawn("Lakrits", new Vector2(-3, 0));
            GameObject rgbEffect = null;
            // The E key wipes: the Dodskalle counts as a point, the heal raises health to 4, the
            // Lakrits costs nothing, no candy is left and 2 wipes remain.
            Do("key <Keyboard>/e");
            Assert.Equal(2, Manager.wipes);
            Assert.Equal(1, Manager.Score);
            Assert.Equal(4, Manager.HealthSystem.GetHP());
            Assert.Empty(Object.FindObjectsOfType<FallingObjects.CandyBehaviour>());
            Do("wait 0.3");
            // Wiping an RGB battery still starts its RGB effect.
            Spawn("rgb", new Vector2(3, 3));
            Do("click WipeButton", "wait 0.05");
            rgbEffect = GameObject.FindGameObjectWithTag("RGBEffect");
            Assert.NotNull(rgbEffect);
            Do("wait 1.1");
            // Single fails the test unless exactly one coin exists 1.1 s later.
            GameObject coin = Object.FindObjectsOfType<Coin>().Single().gameObject;
            // Wiping a slow-motion battery slows time; by 0.3 s money is up from 5 to 6 and the
            // last wipe is used.
            Spawn("slowmo", new Vector2(3, 3));
            Do("click WipeButton", "wait 0.3");
            Assert.Equal(6, PlayerPrefs.GetInt("money"));
            Assert.True(Time.timeScale < 1);
            Assert.Equal(0, Manager.wipes);
            // With time stopped, as when paused, the button uses no wipe and creates no wipe
            // object.
            Manager.wipes = 1;
            Time.timeScale = 0;
            Do("click WipeButton");
            Assert.Equal(1, Manager.wipes);
            Assert.Null(GameObject.FindGameObjectWithTag("wipe"));
        }

        [Fact]
        public void SlowMotionEasesTimeAndEffectsFollow()
        {
            PlayEndless();
            // timeScale eases down to 0.65 within 6 s and each effect tracks it: chromatic
            // aberration 1.2 - 0.65 = 0.55, vignette 0.75 - 0.65 = 0.10, lens distortion 0.65 - 1
            // = -0.35, mixer pitch 0.65, vignette image alpha 1 - 0.65 = 0.35.
            Manager.HitSlowMO();
            Assert.True(Engine.RunUntil(() => Time.timeScale <= 0.651f, 6));
            Assert.Equal(1.2f - 0.65f, Effect<UnityEngine.Rendering.Universal.ChromaticAberration>().intensity.value, 2);
            Assert.Equal(0.75f - 0.65f, Effect<UnityEngine.Rendering.Universal.Vignette>().intensity.value, 2);
            Assert.Equal(-0.35f, Effect<UnityEngine.Rendering.Universal.LensDistortion>().intensity.value, 2);
            Assert.Equal(0.65f, SoundManager.audioMixer.values["pitch"], 2);
            Assert.Equal(0.35f, GameObject.Find("SlowMoVignette").GetComponent<UnityEngine.UI.Image>().color.a, 2);
            // A second slow-motion battery starts the five seconds again: the first one's return to speed is called off.
            Manager.HitSlowMO();
            // Three seconds after the second battery time is still at 0.65; it then returns to
            // exactly 1 within 20 s, with the pitch following.
            Do("wait 3");
            Assert.Equal(0.65f, Time.timeScale, 3);
            Assert.True(Engine.RunUntil(() => Time.timeScale == 1f, 20));
            Assert.Equal(1f, SoundManager.audioMixer.values["pitch"], 3);
            // Enabling PermSlowMo gives a timeScale of 0.5 and a fixed step of 0.01, the default
            // 0.02 times 0.5.
            GameObject.Find("PermSlowMo").GetComponent<PermSlowMo>().enabled = true;
            Do("wait 0.05");
            Assert.Equal((0.5f, 0.01f), (Time.timeScale, Time.fixedDeltaTime));
        }

        [Fact]
        public void StrangeBatteryStartsTheRgbEffectForTenSeconds()
        {
            PlayEndless();
            // Catching the RGB battery switches to the rgb music and turns on double points, so
            // the next Dodskalle scores 2 and the hue shift is no longer 0.
            Spawn("rgb", Player.transform.position);
            Do("wait 0.05");
            var music = GameObject.Find("SoundManager").GetComponent<AudioSource>();
            Assert.Equal("rgb-music", music.clip.name);
            Assert.True(Manager.DoubleRGB);
            Spawn("Dodskalle", Player.transform.position);
            Do("wait 0.05");
            Assert.Equal(2, Manager.Score);
            Assert.NotEqual(0f, Effect<UnityEngine.Rendering.Universal.ColorAdjustments>().hueShift.value);
            float speed = Manager.gameSpeed;
            // Two coins have appeared 2.6 s into the effect.
            Do("wait 2.6");
            Assert.Equal(2, Object.FindObjectsOfType<Coin>().Length);
            // Once the RGBEffect object is gone the hue shift is back at 0, the background music
            // returns and double points end.
            Engine.RunUntil(() => GameObject.FindGameObjectWithTag("RGBEffect") == null, 20);
            Assert.Null(GameObject.FindGameObjectWithTag("RGBEffect"));
            Assert.Equal(0f, Effect<UnityEngine.Rendering.Universal.ColorAdjustments>().hueShift.value);
            Assert.Equal("bg-music", music.clip.name);
            Assert.False(Manager.DoubleRGB);
        }

        [Fact]
        public void PauseEasesTimeAndOpensSettingsInside()
        {
            PlayEndless();
            // Escape brings time to a full stop within 0.5 s, opens the pause menu and stops the
            // music.
            Do("key <Keyboard>/escape", "wait 0.5");
            Assert.Equal(0f, Time.timeScale);
            Assert.True(Active("PauseMenuUI"));
            Assert.False(GameObject.Find("SoundManager").GetComponent<AudioSource>().isPlaying);
            // A bloom slider at 0 disables the whole Global Volume; 0.4 sets the bloom intensity
            // to 0.4.
            Do("click PauseSettings", "set Settings.bloomSlider 0");
            Assert.False(GameObject.Find("Global Volume").GetComponent<UnityEngine.Rendering.Volume>().enabled);
            Do("set Settings.bloomSlider 0.4");
            Assert.Equal(0.4f, Effect<UnityEngine.Rendering.Universal.Bloom>().intensity.value);
            Assert.True(Active("Settings(Clone)"));
            // Escape inside the settings closes only the settings and leaves the pause menu open.
            Do("key <Keyboard>/escape");
            Assert.False(Active("Settings(Clone)"));
            Assert.True(Active("PauseMenuUI"));
            // A further escape resumes play: after 4 s time is back at 1 and the music plays.
            Do("key <Keyboard>/escape", "wait 4");
            Assert.Equal(1f, Time.timeScale);
            Assert.False(Active("PauseMenuUI"));
            Assert.True(GameObject.Find("SoundManager").GetComponent<AudioSource>().isPlaying);

            // The on-screen pause button opens the same menu; escape in the tilt configuration
            // goes back only as far as the settings.
            Do("click PauseButton", "wait 0.5", "click PauseSettings");
            Do("click Configure", "key <Keyboard>/escape");
            Assert.False(Active("TiltConfiguration"));
            Assert.True(Active("Settings(Clone)"));
            Do("key <Keyboard>/escape", "click Resume", "wait 4");
            // Once the run is over, escape no longer opens the pause menu.
            Die();
            Do("key <Keyboard>/escape", "wait 0.5");
            Assert.False(Active("PauseMenuUI"));
        }

        [Fact]
        public void PauseKeyOnTheFirstTimeScreenChangesNothing()
        {
            // This save has no starts, deaths or tutorial flag, so the first-time screen comes up;
            // an escape pressed during it must not pause the game or hide the HUD after Close.
            Launch(p => System.IO.File.WriteAllText(p, "{\"controlMethod\":{\"i\":1}}"));
            Do("click Endless", "click PlayEndless", "wait 1", "key <Keyboard>/escape", "wait 1", "click Close", "wait 2");
            Assert.True(Active("ScoreText") && Active("HealthCounter") && Active("WipesText"));
            // After the screen is closed, escape pauses as usual.
            Do("key <Keyboard>/escape", "wait 0.5");
            Assert.True(Active("PauseMenuUI"));
        }

        [Fact]
        public void GameOverPaysCoinsAndSavesTheRun()
        {
            PlayEndless(",\"money\":{\"i\":7},\"HighScore\":{\"f\":20}");
            // A play is counted by 3.1 s into the run.
            Do("wait 3.1");
            Assert.Equal(1, PlayerPrefs.GetInt("plays"));
            // The highscore text keeps the saved 20 while the run's score is 25.
            Manager.AddScore(25);
            Assert.Equal("Highscore:20", Text("Highscore"));
            Manager.jumps = 4;
            // Death pays 2 coins for 25 points (money 7 + 2 = 9) and saves 25 as the highscore. It
            // adds one death (1 to 2), the run's 4 jumps and the 2 coins to their totals, records
            // over 3 s of play, and brings time below 0.8.
            Die();
            Assert.Equal("You got 25 points and 2 coins!", Text("DeathScore"));
            Assert.Equal(9, PlayerPrefs.GetInt("money"));
            Assert.Equal(25f, PlayerPrefs.GetFloat("HighScore"));
            Assert.Equal((2, 4, 2), (PlayerPrefs.GetInt("deaths"), PlayerPrefs.GetInt("totalJumps"), PlayerPrefs.GetInt("totalMoney")));
            Assert.True(PlayerPrefs.GetFloat("playTime") > 3);
            Assert.True(Time.timeScale < 0.8f);

            // The ad button appears within 2 s; watching the ad doubles the payout to 4 coins,
            // brings money to 9 + 2 = 11 and sets the money counter's WatchedAd trigger.
            Assert.True(Engine.RunUntil(() => Active("AdButton"), 2));
            Do("click AdButton", "wait 0.1");
            Assert.Equal(11, PlayerPrefs.GetInt("money"));
            Assert.Equal("You got 25 points and 4 coins!", Text("DeathScore"));
            Assert.Equal("11", Text("Money"));
            Assert.Contains("WatchedAd", GameObject.Find("Money").GetComponent<Animator>().triggers);
        }

        [Fact]
        public void FirstRunShowsFirstTimeScreenAndTutorial()
        {
            // On a fresh save the first-time screen holds time at 0 until Close; after that the
            // tutorial runs.
            Launch();
            Do("click Endless", "click PlayEndless", "wait 1");
            GameObject.Find("FoodSpawner").GetComponent<FallingObjects.FoodSpawner>().enabled = false;
            Assert.Equal(0f, Time.timeScale);
            Assert.True(Active("FirstTimeScreen"));
            Do("FirstTime.RemoveAnimation", "click Close", "wait 0.5");
            Assert.Null(GameObject.Find("FirstTimeScreen"));
            Assert.Equal(1f, Time.timeScale);
            Assert.True(Manager.tutorial);
            // start is taken 0.5 s after Close, so adding 0.5 measures from the click: the texts
            // are due at 1, 4, 11, 17 and 25 s, checked to the nearest second.
            float start = Time.time;
            foreach (var (text, at) in new[] { ("TiltAnimation", 1f), ("TutorialText1", 4f), ("TutorialText2", 11f), ("TutorialText3", 17f), ("HaveFunText", 25f) })
            {
                Assert.True(Engine.RunUntil(() => Active(text), 30));
                Assert.Equal(at, Time.time - start + 0.5f, 0);
                // Escape during the tutorial does not pause.
                if (text == "TutorialText2")
                {
                    Do("key <Keyboard>/escape", "wait 0.5");
                    Assert.False(Active("PauseMenuUI"));
                }
            }
            // Once the tutorial has finished, escape pauses again, and a death leaves no tutorial
            // text behind.
            Assert.False(Manager.tutorial);
            Do("key <Keyboard>/escape", "wait 0.5");
            Assert.True(Active("PauseMenuUI"));
            Die();
            Assert.False(Active("TiltAnimation") || Active("HaveFunText"));

            // A death before the third text is due: none of the later texts comes up on the death screen.
            Launch();
            // Twelve seconds after Close puts the death after the second text, due at 11 s, and
            // before the third, due at 17 s.
            Do("click Endless", "click PlayEndless", "wait 1", "click Close", "wait 12");
            Die();
            Do("wait 20");
            Assert.DoesNotContain(new[] { "TiltAnimation", "TutorialText1", "TutorialText2", "TutorialText3", "HaveFunText" }, Active);
        }

        [Fact]
        public void PlatformerMovesJumpsAndRidesPlatforms()
        {
            Launch();
            // Holding A for 1 s moves the player to about x -5, and a jump then lifts it above y
            // -3.9.
            Do("click Endless", "click PlayPlatformer", "wait 0.5", "key <Keyboard>/a", "wait 1", "release <Keyboard>/a");
            Assert.Equal(-5f, Player.transform.position.x, 0);
            Do("key <Keyboard>/space", "wait 0.2");
            Assert.True(Player.transform.position.y > -3.9f);
            // After another 1.5 s two platforms exist.
            Do("wait 1.5");
            Assert.Equal(2, Object.FindObjectsOfType<Rigidbody2D>().Count(r => r.name.StartsWith("Platform")));
            // A platform moving left runs into the player; a jump lands on it, it carries the player and the player can jump from it.
            Assert.True(Engine.RunUntil(() => Player.transform.position.x < -5.05f, 30));
            Do("release <Keyboard>/space", "key <Keyboard>/space", "wait 1.5");
            // x is kept to show that the platform carries the player left before the next jump
            // lifts it above y -2.9.
            float x = Player.transform.position.x;
            Assert.Equal(-3f, Player.transform.position.y, 1);
            Do("wait 0.5", "release <Keyboard>/space", "key <Keyboard>/space", "wait 0.2");
            Assert.True(Player.transform.position.x < x && Player.transform.position.y > -2.9f);
            // By then every platform is left of x 10.
            Assert.True(Object.FindObjectsOfType<Rigidbody2D>().Where(r => r.name.StartsWith("Platform")).All(p => p.transform.position.x < 10));
            // After 20 s more, the number of VelocityLeft objects stays at seven or fewer.
            Do("wait 20");
            Assert.True(Object.FindObjectsOfType<VelocityLeft>().Length <= 7);
        }
    }

    public class GameScreenTests
    {
        [Fact]
        public void CameraLabelShakeBarrierAndHighscore()
        {
            // The expected label point is the centre of a 1280 × 720 view plus 72 pixels per unit,
            // 720 / (2 × orthographic size 5): x 640 + 1 × 72, y 360 - 4 × 72.
            PlayEndless(",\"HighScore\":{\"f\":1}");
            Assert.Equal(5f, Camera.main.orthographicSize);
            Player.transform.position = new Vector3(1, -4);
            Do("wait 0.05");
            Assert.Equal(new Vector2(640 + 72, 360 - 288), (Vector2)GameObject.Find("PlayerLabel").transform.position);
            // The shake command sets the camera animator's shake trigger.
            Do("shake.CamShake");
            Assert.Contains("shake", Camera.main.GetComponent<Animator>().triggers);

            // With the player moved to x 21 the game prints You lost! within 1.5 s.
            Player.transform.position = new Vector3(21, -4);
            Assert.Contains("You lost!", Printed(() => Do("wait 1.5")));

            // A score of 2 beats the saved highscore of 1, and SetHighscore shows it.
            Manager.AddScore(2);
            Manager.SetHighscore();
            Assert.Equal("Highscore:2", Text("Highscore"));
            // A heal spawned at (3, -4.1) leaves an Explosion within 0.1 s, which is destroyed
            // within another 1.1 s.
            Spawn("heal", new Vector2(3, -4.1f));
            Do("wait 0.1");
            GameObject effect = GameObject.Find("Explosion(Clone)");
            Assert.True(effect);
            Do("wait 1.1");
            Assert.False(effect);
        }
    }
}
