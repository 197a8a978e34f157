/*
 * Exercises the game's online features against a local game server: accounts, password and email
 * codes, the leaderboard, player profiles, and the older name-based highscore upload. Online
 * starts the server on a free loopback port and maps the game's hosts to it through an environment
 * variable, so tests create it before launching or relaunching the game. Seed and Get talk to the
 * server over HTTP, apart from the game, to set up or check data. Register and Until drive the
 * game's UI and poll the engine until a network result shows up.
 */
using System;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using Server;
using TMPro;
using UnityEngine;
using Xunit;
using static Tests.Game;

namespace Tests
{
    /// The server stand-in on a free loopback port, with the game's hosts mapped to it.
    public sealed class Online : IDisposable
    {
        public readonly GameServer.Server Server;
        public readonly string Url;

        public Online()
        {
            // Binding to port 0 lets the operating system choose a free port. The listener is
            // stopped straight away so the server can bind that same port.
            var probe = new TcpListener(IPAddress.Loopback, 0);
            probe.Start();
            Url = "http://127.0.0.1:" + ((IPEndPoint)probe.LocalEndpoint).Port;
            probe.Stop();
            Server = new GameServer.Server(Url);
            Server.Start();
            // Both hosts the game calls are mapped to this one server. A later Online overwrites
            // the mapping, so the game then reaches the newer server.
            Environment.SetEnvironmentVariable("UNITY_HOSTMAP", $"api.game.example={Url},dreamlo.com={Url}");
        }

        /// <summary>
        /// This is the last word of the most recent mail, which the tests use as the code the
        /// server sent. It is only meaningful after a step that sends mail.
        /// </summary>
        public string Code => Server.Mail.Last().Split(' ').Last();

        /// Reads the server directly, as a check from outside the game.
        public string Get(string path) => new System.Net.Http.HttpClient().GetStringAsync(Url + "/api/v1/" + path).Result;

        public void Dispose() => Server.Stop();

        /// A player made straight on the server, with one run of the given score.
        public void Seed(string name, int score, int skin)
        {
            // The player is registered and logged in. The session Id from the login reply is then
            // sent as the raw Authorization header to set the skin and post one run with a time of
            // 30.
            var http = new System.Net.Http.HttpClient();
            string Post(string path, string json, string auth = null)
            {
                var message = new System.Net.Http.HttpRequestMessage(System.Net.Http.HttpMethod.Post, Url + "/api/v1/" + path) { Content = new System.Net.Http.StringContent(json) };
                if (auth != null) message.Headers.Add("Authorization", auth);
                return http.Send(message).Content.ReadAsStringAsync().Result;
            }
            Post("account/register", $"{{\"Username\":\"{name}\",\"Email\":\"{name}@x.org\",\"PasswordSha512\":\"h\"}}");
            string session = System.Text.Json.Nodes.JsonNode.Parse(Post("account/logIn", $"{{\"Email\":\"{name}@x.org\",\"PasswordSha512\":\"h\"}}"))["Id"].ToString();
            Post("skins/set", $"{{\"SelectedSkin\":{skin}}}", session);
            Post("leaderboard/create", $"{{\"Score\":{score},\"Time\":30}}", session);
        }

        /// <summary>
        /// Network replies arrive over later frames, so the engine is run until the condition
        /// holds, with 10 passed as the limit. The test fails if the condition never holds.
        /// </summary>
        public static void Until(Func<bool> condition) => Assert.True(Engine.RunUntil(condition, 10));

        public static void Register(string name, string email, string password)
        {
            Do("click Account", "click ToRegistration", "set RegistrationPageUI.usernameField " + name,
                "set RegistrationPageUI.emailField " + email, "set RegistrationPageUI.passwordField " + password, "click Register");
            // Waiting for both the login flag and the profile name means later steps start from a
            // logged-in account page.
            Until(() => ApiClient.loggedIn && Active("ProfileUsername") && Text("ProfileUsername") == name);
        }
    }

    public class OnlineTests
    {
        [Fact]
        public void AccountRegisterLogOutLogInAndAutoLogin()
        {
            using var online = new Online();
            Launch();
            Online.Register("alice", "a@x.org", "pw1");
            Assert.True(Active("MyAccountPage"));
            Do("click LogOut");
            // Logging out clears the client's login flag and returns to the login page.
            Online.Until(() => Active("LoginPage"));
            Assert.False(ApiClient.loggedIn);

            Do("set LoginPageUI.emailField a@x.org", "set LoginPageUI.passwordField wrong", "click LogIn");
            Online.Until(() => Text("LoginError") == "Wrong email or password.");
            Do("set LoginPageUI.passwordField pw1", "click LogIn");
            Online.Until(() => ApiClient.loggedIn && Active("MyAccountPage"));

            // A relaunch logs in again from the stored credentials without any UI steps.
            Relaunch();
            Online.Until(() => ApiClient.loggedIn);
            Assert.Equal("alice", ApiClient.session.User.Username);
            online.Server.Stop();
            // The new server has no accounts and the host mapping now points to it. The auto-login
            // therefore fails, and the stored password is deleted.
            using var other = new Online();
            Relaunch();
            Online.Until(() => !PlayerPrefs.HasKey("password"));
            Assert.False(ApiClient.loggedIn);
        }

        [Fact]
        public void RegistrationErrorsAndPasswordReset()
        {
            using var online = new Online();
            Launch();
            Online.Register("alice", "a@x.org", "pw1");
            Do("click LogOut");
            Online.Until(() => Active("LoginPage"));
            Do("click ToRegistration", "set RegistrationPageUI.usernameField bob", "set RegistrationPageUI.emailField a@x.org",
                "set RegistrationPageUI.passwordField pw", "click Register");
            // The second registration reuses the first account's email, so the server refuses it.
            Online.Until(() => Text("RegisterError") == "Email is already in use.");

            Do("click RegisterBack", "click ToPasswordReset", "set ResetPasswordPageUI.emailInput a@x.org", "click ResetNext");
            Online.Until(() => Active("ResetPasswordScreen"));
            Assert.Equal("Password code sent to a@x.org", Text("ResetEmailSent"));
            Do("set ResetPasswordPageUI.passwordCodeInput 1", "set ResetPasswordPageUI.passwordInput pw2", "click ResetFinish");
            // A wrong reset code is rejected first; the code taken from the mail is then accepted,
            // and the new password works for login.
            Online.Until(() => Text("ResetPasswordError") == "Invalid Password Code.");
            Do("set ResetPasswordPageUI.passwordCodeInput " + online.Code, "click ResetFinish");
            Online.Until(() => Active("LoginPage"));
            Do("set LoginPageUI.emailField a@x.org", "set LoginPageUI.passwordField pw2", "click LogIn");
            Online.Until(() => ApiClient.loggedIn);

            var password = GameObject.Find("LoginPassword");
            // The login password field exists only while the login page is shown.
            Assert.Null(password);
            Do("click LogOut");
            Online.Until(() => Active("LoginPage"));
            var field = GameObject.Find("LoginPassword").GetComponent<TMP_InputField>();
            Assert.Equal(TMP_InputField.ContentType.Password, field.contentType);
            GameObject.Find("LoginPasswordVisible").GetComponent<UnityEngine.UI.Toggle>().isOn = true;
            // The visibility toggle switches the field between masked and plain text.
            Assert.Equal(TMP_InputField.ContentType.Standard, field.contentType);
        }

        [Fact]
        public void AccountSettingsChangeUsernameEmailAndRemove()
        {
            using var online = new Online();
            Launch();
            Online.Register("alice", "a@x.org", "pw1");
            // Renaming updates the cached session user as soon as the selector page returns.
            Do("click AccountSettings", "click ToSetUsername", "set SetUsernameUI.usernameInput alicia", "click SetUsername");
            Online.Until(() => Active("AccountSettingsSelector"));
            Assert.Equal("alicia", ApiClient.session.User.Username);

            Do("click ToSetEmail", "click SendEmailCode");
            Online.Until(() => Active("EnterNewEmailPage"));
            Assert.Equal("Email code sent to a@x.org", Text("EmailSent"));
            // A wrong email code is rejected first. The mailed code is then accepted and the new
            // address is stored in preferences.
            Do("set SetEmailUI.emailCodeInput 0", "set SetEmailUI.newEmailInput b@x.org", "click ChangeEmail");
            Online.Until(() => Text("SetEmailError") == "Invalid Email Code.");
            Do("set SetEmailUI.emailCodeInput " + online.Code, "click ChangeEmail");
            Online.Until(() => Active("AccountSettingsSelector"));
            Assert.Equal("b@x.org", PlayerPrefs.GetString("email"));

            Do("click ToRemoveAccount", "click SendRemovalCode");
            Online.Until(() => Active("FinishRemovalPage"));
            // The removal code is mailed, and the mail ends with it.
            Assert.EndsWith("removal code " + online.Code, online.Server.Mail.Last());
            Do("set RemoveAccountUI.removalCodeInput " + online.Code, "click RemoveAccount");
            Online.Until(() => Active("LoginPage"));
            Assert.False(ApiClient.loggedIn);
            // After removal the old password no longer logs in under the new email.
            Do("set LoginPageUI.emailField b@x.org", "set LoginPageUI.passwordField pw1", "click LogIn");
            Online.Until(() => Text("LoginError") == "Wrong email or password.");
        }

        [Fact]
        public void RunsReachTheLeaderboardAndProfiles()
        {
            using var online = new Online();
            // The saved state marks the tutorial as played, gives one prior death, and owns the
            // robot skin. One SkinNext and a single SkinEquip therefore equip it without a
            // purchase.
            Launch(p => System.IO.File.WriteAllText(p, "{\"starts\":{\"i\":1},\"deaths\":{\"i\":1},\"hasPlayedTutorial\":{\"i\":1},\"Skinrobot\":{\"i\":1}}"));
            Online.Register("bob", "b@x.org", "pw");
            Do("click LogOut");
            Online.Until(() => Active("LoginPage"));
            Do("click AccountBack");
            Online.Register("alice", "a@x.org", "pw");
            Do("click AccountBack", "click Skins", "click SkinNext", "click SkinEquip");
            Online.Until(() => online.Get("users/id/" + ApiClient.session.User.Id).Contains("\"SelectedSkin\":1"));
            // Sixty-one runs scoring 0–60, each taking 10, go to the server directly. The
            // profile's score list can then page past 60.
            for (int score = 0; score < 61; score++) ApiClient.CreateLeaderboardEntry(score, 10);
            Online.Until(() => online.Get("leaderboard?count=1").Contains("\"Count\":61"));

            Do("click ShopBack", "click Endless", "click PlayEndless");
            // The spawner is stopped so the run ends with exactly the 99 points added here.
            GameObject.Find("FoodSpawner").GetComponent<FallingObjects.FoodSpawner>().enabled = false;
            Manager.AddScore(99);
            Manager.Timer = 75;
            Die();
            Online.Until(() => Active("LeaderboardName1") && Text("LeaderboardName1") == "alice" && Text("LeaderboardScore1") == "99");
            string statistics = online.Get("users/id/" + ApiClient.session.User.Id);
            // Deaths total 2: the saved 1 plus this run.
            Assert.Contains("\"TotalDeaths\":2", statistics);
            Assert.Contains("\"TotalMoney\":9", statistics);
            // Bob has no runs, so only alice's row appears on the menu leaderboard.
            Assert.False(Active("LeaderboardProfile2"));

            Do("click MainMenuButton", "wait 0.1", "click Endless");
            Online.Until(() => Active("LeaderboardProfile1"));
            Do("click LeaderboardProfile1");
            Online.Until(() => Active("ProfileUsername") && Text("ProfileUsername") == "alice" && Text("ProfileScoreList") != "");
            Assert.Equal("robot", GameObject.Find("ProfileSkinImage").GetComponent<UnityEngine.UI.Image>().sprite.name);
            Assert.Equal("2", Text("ProfileDeaths"));
            Assert.StartsWith("99\n", Text("ProfileScoreList"));
            Assert.Matches("^[0-9]s ago\n", Text("ProfileDateList"));
            // The profile first lists 60 scores. More loads the rest: 61 seeded plus the 99 run
            // makes 62. The button then hides because nothing is left.
            Assert.Equal(60, Text("ProfileScoreList").Split('\n', StringSplitOptions.RemoveEmptyEntries).Length);
            Do("click ProfileMore");
            Online.Until(() => Text("ProfileScoreList").Split('\n', StringSplitOptions.RemoveEmptyEntries).Length == 62);
            Assert.False(Active("ProfileMore"));
            Do("click ProfileBack");
            Assert.Null(Find<ProfileViewer>());

            Do("click LeaderboardMore");
            Online.Until(() => Find<FullLeaderboardRow>() != null);
            var rows = UnityEngine.Object.FindObjectsOfType<FullLeaderboardRow>();
            // The full leaderboard has only one player with runs, so it shows a single row.
            Assert.Single(rows);
            // GameManager reads Timer once the statistics request is answered, so the stored time is 75 s or a little more.
            int time = (int)System.Text.Json.Nodes.JsonNode.Parse(online.Get("leaderboard?count=1&orderBy=score&descending=true"))["Entries"][0]["Time"].GetValue<float>();
            Assert.True(time >= 75);
            // The time column is minutes and zero-padded seconds; a stored 75 s shows as "1:15".
            Assert.Equal(new[] { "1", "alice", "99", $"{time / 60}:{time % 60:D2}" }, new[] { "Placing", "RowUsername", "RowScore", "RowTime" }.Select(Text));
            Assert.Matches("^[0-9]s ago$", Text("RowDate"));
            Assert.False(Active("FullLeaderboardMore(Clone)"));
            Do("click RowProfile");
            Online.Until(() => Active("ProfileUsername"));
            Do("click ProfileBack", "click FullLeaderboardBack");
            Assert.Null(Find<FullLeaderboard>());
        }

        [Fact]
        public void FullLeaderboardPagesSixtyAtATime()
        {
            using var online = new Online();
            // Players p0–p60 score 0–60. The top scorer gets skin 99, which the profile shows as
            // the default idle sprite.
            for (int i = 0; i < 61; i++) online.Seed("p" + i, i, i == 60 ? 99 : 1);
            Launch();
            Do("click Endless");
            // The menu leaderboard's fifth row is p56, counting down from 60.
            Online.Until(() => Active("LeaderboardName5") && Text("LeaderboardName5") == "p56");
            Assert.True(Active("LeaderboardProfile5"));
            Do("click LeaderboardProfile1");
            Online.Until(() => Active("ProfileUsername") && Text("ProfileUsername") == "p60");
            Assert.Equal("idle", GameObject.Find("ProfileSkinImage").GetComponent<UnityEngine.UI.Image>().sprite.name);
            Do("click ProfileBack", "click LeaderboardMore");
            // The full leaderboard loads 60 rows and shows a More button. The 61st row arrives on
            // the second page, and the button then goes away.
            Online.Until(() => UnityEngine.Object.FindObjectsOfType<FullLeaderboardRow>().Length == 60);
            Assert.True(Active("FullLeaderboardMore(Clone)"));
            Do("click FullLeaderboardMore(Clone)");
            Online.Until(() => UnityEngine.Object.FindObjectsOfType<FullLeaderboardRow>().Length == 61);
            Assert.False(Active("FullLeaderboardMore(Clone)"));
            FullLeaderboardRow last = UnityEngine.Object.FindObjectsOfType<FullLeaderboardRow>().Last();
            Assert.Equal("61", last.transform.GetChild(0).GetComponent<TextMeshProUGUI>().text);
            // The last row is placing 61, held by p0 with score 0.
            Assert.Equal("p0", last.transform.GetChild(1).GetComponent<TextMeshProUGUI>().text);
        }

        [Fact]
        public void OldHighscoresUploadABeatenScoreUnderTheTypedName()
        {
            using var online = new Online();
            // The saved highscore is 5, so this run's 8 beats it, but with no username set nothing
            // is uploaded.
            PlayEndless(",\"HighScore\":{\"f\":5}");
            Manager.AddScore(8);
            Die();
            Do("wait 0.4");
            Assert.Equal("", new System.Net.Http.HttpClient().GetStringAsync(online.Url + "/lb/code/pipe").Result);
            // This path restarts, opens the pause menu, quits to the menu and sets a username.
            Do("click Restart", "key <Keyboard>/escape", "wait 0.5", "click QuitButton", "click YesQuit", "wait 0.1");
            Do("click Endless", "set Username.usernameText Carol Ann");
            // The typed name is stored in lower case.
            Assert.Equal("carol ann", PlayerPrefs.GetString("username"));
            Do("click PlayEndless");
            GameObject.Find("FoodSpawner").GetComponent<FallingObjects.FoodSpawner>().enabled = false;
            Manager.AddScore(12);
            Die();
            Do("wait 0.5", "click MainMenuButton", "wait 0.1", "click Endless");
            // The beaten score of 12 is uploaded under the stored name. The list shows it first,
            // and the next row still reads as fetching.
            Online.Until(() => Text("HighscoreName1") == "1. carol ann");
            Assert.Equal("12", Text("HighscoreScore1"));
            Assert.Equal("2. Fetching...", Text("HighscoreName2"));
        }
    }
}
