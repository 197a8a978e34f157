// The online pages of the scenes: the account page, the leaderboards, the profile page and the old
// highscores.
using Server;
using TMPro;
using UnityEngine;
using UnityEngine.UI;
using static Host.Kit;

namespace Host
{
    public static partial class Scenes
    {
        /// <summary>
        /// Returns only the input field, which callers wire as their password field. The
        /// show-password toggle is made as a sibling under the same parent, named after the field
        /// with "Visible" appended, and not as a child of the field.
        /// </summary>
        static TMP_InputField Password(string name, GameObject parent)
        {
            TMP_InputField field = Input(name, parent);
            var visibility = field.gameObject.AddComponent<InputPasswordVisibility>();
            // Each change of the toggle's value calls SetPasswordVisibility on the
            // InputPasswordVisibility component that the line above added to the field's own
            // object.
            UI(name + "Visible", parent).AddComponent<Toggle>().onValueChanged.AddPersistentListener(visibility, "SetPasswordVisibility");
            return field;
        }

        /// The profile page prefab: username, statistics, skin and the score history.
        static GameObject ProfilePage(GameObject prefabs)
        {
            // The page is built under prefabs, and callers pass this one object on as a profile
            // page prefab. OnlineMenu hands the same page to its leaderboard rows, its top five
            // and the my-account page.
            GameObject page = UI("ProfilePage", prefabs);
            var viewer = page.AddComponent<ProfileViewer>();
            // Username, statistics, skin and scores all sit under this object, and the viewer gets
            // it as loadableElements. The log-out, account-settings and back buttons are made on
            // the page itself, so they stay outside it.
            GameObject loadable = UI("ProfileLoadable", page);
            GameObject stats = UI("ProfileStatistics", loadable);
            // The StatisticsViewer's arguments pair each counter's field name with the text made
            // for it: play time, launches, jumps, deaths and earned coins.
            var statistics = stats.Add<StatisticsViewer>("playtimeCounter", Text("ProfilePlayTime", stats), "launchesCounter", Text("ProfileLaunches", stats),
                "jumpCounter", Text("ProfileJumps", stats), "deathCounter", Text("ProfileDeaths", stats), "earnedCoinsCounter", Text("ProfileEarnedCoins", stats));
            GameObject scores = UI("ProfileScores", loadable);
            var scoresViewer = scores.AddComponent<ProfileScoresViewer>();
            // The more button is a child of scores, next to ProfileScoresLoadable rather than
            // inside it. A click on it calls PressMore on the scores viewer.
            Wire(scoresViewer, "scoreText", Text("ProfileScoreList", scores), "dateText", Text("ProfileDateList", scores),
                "MoreButton", Button("ProfileMore", scores, scoresViewer, "PressMore").gameObject, "loadableElements", UI("ProfileScoresLoadable", scores));
            // The skin image object is made under loadable, not under ProfileSkin, even though the
            // SkinViewer on ProfileSkin holds its Image.
            Wire(viewer, "usernameText", Text("ProfileUsername", loadable), "statisticsViewer", statistics,
                "skinViewer", UI("ProfileSkin", loadable).Add<SkinViewer>("image", UI("ProfileSkinImage", loadable).AddComponent<Image>()),
                "scoresViewer", scoresViewer, "loadableElements", loadable,
                "logOutButton", Button("LogOut", page, viewer, "LogOut").gameObject,
                "accountSettingsButton", Button("AccountSettings", page, viewer, "AccountSettings").gameObject);
            // The back button is not stored in any field. Its click alone calls PressBack on the
            // viewer.
            Button("ProfileBack", page, viewer, "PressBack");
            return page;
        }

        /// The top five with a full leaderboard prefab, under the parent.
        static void Leaderboard(GameObject parent, GameObject prefabs, GameObject profile)
        {
            // Each call builds its own full leaderboard, row prefab and more-button prefab under
            // prefabs. It then builds the top-five panel under the given parent. OnlineMenu calls
            // it for the endless screen and OnlineDeathScreen calls it for the death screen, so
            // these prefabs exist twice.
            GameObject full = UI("FullLeaderboard", prefabs);
            GameObject list = UI("FullLeaderboardList", full);
            // The rows are meant to be added under this list object, and the layout group on it
            // stacks them vertically.
            list.AddComponent<VerticalLayoutGroup>();
            GameObject row = UI("FullLeaderboardRow", prefabs);
            var rowScript = row.Add<FullLeaderboardRow>("placingText", Text("Placing", row), "usernameText", Text("RowUsername", row),
                "scoreText", Text("RowScore", row), "timeText", Text("RowTime", row), "dateText", Text("RowDate", row), "profilePagePrefab", profile);
            // Each row's profile button calls CheckProfile on that row's FullLeaderboardRow, and
            // that row holds profilePagePrefab.
            Button("RowProfile", row, rowScript, "CheckProfile");
            GameObject more = Button<FullLeaderboardMoreButton>("FullLeaderboardMore", prefabs, "Click").gameObject;
            // The board sits on the list object, while its "parent" is the outer FullLeaderboard
            // object. The back button on that outer object calls PressBack on the board.
            var board = list.Add<FullLeaderboard>("parent", full, "moreButtonPrefab", more, "rowPrefab", row);
            Button("FullLeaderboardBack", full, board, "PressBack");

            GameObject top = UI("Leaderboard", parent);
            var ui = top.AddComponent<LeaderboardUI>();
            GameObject loadable = UI("LeaderboardLoadable", top);
            var names = new TextMeshProUGUI[5];
            var scores = new TextMeshProUGUI[5];
            var buttons = new GameObject[5];
            // The arrays run from 0 to 4, but the object names and the CheckProfile argument run
            // from 1 to 5. For example, i = 2 fills slot 2 with LeaderboardName3 and
            // LeaderboardScore3, and its button calls CheckProfile(3).
            for (int i = 0; i < 5; i++)
            {
                names[i] = Text("LeaderboardName" + (i + 1), loadable);
                scores[i] = Text("LeaderboardScore" + (i + 1), loadable);
                buttons[i] = Button("LeaderboardProfile" + (i + 1), loadable, ui, "CheckProfile", i + 1).gameObject;
            }
            Button("LeaderboardMore", loadable, ui, "ViewMore");
            // The three arrays reach the UI in the same slot order, so the name, score and button
            // at one index belong to the same place.
            Wire(ui, "nameTexts", names, "scoreTexts", scores, "checkProfileButtons", buttons, "refreshOnEnable", true,
                "fullLeaderboardPrefab", full, "loadableElements", loadable, "profilePagePrefab", profile);
        }

        static void OnlineMenu(GameObject canvas, GameObject endlessScreen, GameObject prefabs, out GameObject account)
        {
            // The profile page has to exist before the leaderboard and the my-account page, since
            // both take it as their profilePagePrefab.
            GameObject profile = ProfilePage(prefabs);
            Leaderboard(endlessScreen, prefabs, profile);

            // The old highscores list has five fixed name and score pairs. DisplayHighscores gets
            // them as two parallel arrays, index 0 for first place.
            GameObject old = UI("GlobalHighscores", endlessScreen);
            old.AddComponent<Highscores>();
            var names = new TextMeshProUGUI[5];
            var scores = new TextMeshProUGUI[5];
            for (int i = 0; i < 5; i++)
            {
                names[i] = Text("HighscoreName" + (i + 1), old);
                scores[i] = Text("HighscoreScore" + (i + 1), old);
            }
            old.Add<DisplayHighscores>("highscoreUserText", names, "highscoreText", scores);
            TMP_InputField usernameField = Input("Username", endlessScreen);
            // When editing of the username field ends, SwitchedUsername is called on the Username
            // component added to the field's own object.
            usernameField.onEndEdit.AddPersistentListener(usernameField.gameObject.AddComponent<Username>(), "SwitchedUsername");

            account = UI("AccountScreen", canvas, false);
            var page = account.AddComponent<AccountPageUI>();
            // This needs the canvas to carry a MainMenu already. Otherwise GetComponent gives null
            // and the back button's call has no target.
            Button("AccountBack", account, canvas.GetComponent<MainMenu>(), "BackToMainMenu");

            GameObject login = UI("LoginPage", account);
            var loginUI = login.Add<LoginPageUI>("emailField", Input("LoginEmail", login), "passwordField", Password("LoginPassword", login),
                "errorText", Text("LoginError", login));
            Button("LogIn", login, loginUI, "PressLogIn");
            // These navigation buttons call the AccountPageUI on the account screen, not the login
            // page's own UI. Only LogIn goes to LoginPageUI.
            Button("ToRegistration", login, page, "GoToRegistration");
            Button("ToPasswordReset", login, page, "GoToPasswordReset");

            GameObject register = UI("RegistrationPage", account);
            var registerUI = register.Add<RegistrationPageUI>("usernameField", Input("RegisterUsername", register),
                "emailField", Input("RegisterEmail", register), "passwordField", Password("RegisterPassword", register), "errorText", Text("RegisterError", register));
            Button("Register", register, registerUI, "PressRegister");
            Button("RegisterBack", register, page, "GoToLogin");

            GameObject reset = UI("PasswordResetPage", account);
            GameObject emailScreen = UI("ResetEmailScreen", reset), passwordScreen = UI("ResetPasswordScreen", reset);
            // The reset page has two screens: the email screen with PressNext, and the code and
            // new password screen with PressFinish. Both are handed to ResetPasswordPageUI, and
            // each screen has its own error text.
            var resetUI = reset.Add<ResetPasswordPageUI>("emailInput", Input("ResetEmail", emailScreen), "emailErrorText", Text("ResetEmailError", emailScreen),
                "passwordCodeInput", Input("ResetCode", passwordScreen), "passwordInput", Password("ResetNewPassword", passwordScreen),
                "emailSentText", Text("ResetEmailSent", passwordScreen), "passwordErrorText", Text("ResetPasswordError", passwordScreen),
                "emailScreen", emailScreen, "passwordScreen", passwordScreen);
            Button("ResetNext", emailScreen, resetUI, "PressNext");
            Button("ResetFinish", passwordScreen, resetUI, "PressFinish");
            // The back button is a child of the reset page, outside both screens, so it is present
            // whichever screen is showing.
            Button("ResetBack", reset, page, "GoToLogin");

            GameObject mine = UI("MyAccountPage", account);
            // The my-account page holds only a ProfileViewerParent that gets the shared profile
            // page prefab.
            mine.Add<ProfileViewerParent>("profilePagePrefab", profile);

            GameObject settings = UI("AccountSettingsPage", account);
            var settingsUI = settings.AddComponent<AccountSettingsUI>();
            GameObject selector = UI("AccountSettingsSelector", settings);
            Button("ToSetUsername", selector, settingsUI, "GoToSetUsernamePage");
            Button("ToSetEmail", selector, settingsUI, "GoToSetEmailPage");
            Button("ToRemoveAccount", selector, settingsUI, "GoToRemoveAccountPage");
            // The selector's back button goes to AccountPageUI.GoToMyAccount. The three other
            // selector buttons go to AccountSettingsUI.
            Button("AccountSettingsBack", selector, page, "GoToMyAccount");

            GameObject username = UI("SetUsernamePage", settings);
            var usernameUI = username.Add<SetUsernameUI>("usernameInput", Input("NewUsername", username), "errorText", Text("SetUsernameError", username));
            Button("SetUsername", username, usernameUI, "PressSetUsername");

            GameObject email = UI("SetEmailPage", settings);
            GameObject sendEmail = UI("SendEmailPage", email), newEmail = UI("EnterNewEmailPage", email);
            // Setting an email takes two steps. The send page asks for a code with
            // PressSendEmailSession, and the second page takes that code and the new email with
            // PressChangeEmailButton.
            var emailUI = email.Add<SetEmailUI>("firstErrorText", Text("SendEmailError", sendEmail), "secondErrorText", Text("SetEmailError", newEmail),
                "sentEmailText", Text("EmailSent", newEmail), "emailCodeInput", Input("EmailCode", newEmail), "newEmailInput", Input("NewEmail", newEmail),
                "sendEmailPage", sendEmail, "enterNewEmailPage", newEmail);
            Button("SendEmailCode", sendEmail, emailUI, "PressSendEmailSession");
            Button("ChangeEmail", newEmail, emailUI, "PressChangeEmailButton");

            GameObject remove = UI("RemoveAccountPage", settings);
            GameObject sendRemoval = UI("SendRemovalPage", remove), finishRemoval = UI("FinishRemovalPage", remove);
            // Removing an account mirrors the email change: first a removal code is requested,
            // then it is entered to finish.
            var removeUI = remove.Add<RemoveAccountUI>("firstErrorText", Text("SendRemovalError", sendRemoval), "secondErrorText", Text("RemoveError", finishRemoval),
                "sentEmailText", Text("RemovalSent", finishRemoval), "removalCodeInput", Input("RemovalCode", finishRemoval),
                "sendRemovalSessionPage", sendRemoval, "finishRemovalPage", finishRemoval);
            Button("SendRemovalCode", sendRemoval, removeUI, "PressSendRemovalSession");
            Button("RemoveAccount", finishRemoval, removeUI, "PressRemoveAccount");

            // The two Wire calls come last because they hand over page objects that only exist
            // once every page above has been built.
            Wire(settingsUI, "selector", selector, "setUsernamePage", username, "setEmailPage", email, "removeAccountPage", remove);
            Wire(page, "loginPage", login, "registrationPage", register, "passwordResetPage", reset, "myAccountPage", mine, "accountSettingsPage", settings);
        }

        static void OnlineDeathScreen(GameObject death, GameObject prefabs)
        {
            // The death screen gets a second profile page prefab of its own, separate from the one
            // made in OnlineMenu.
            Leaderboard(death, prefabs, ProfilePage(prefabs));
        }
    }
}
