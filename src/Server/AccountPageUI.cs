/*
 * Each GoTo method activates one of five account pages and hides the others, following the static
 * login state of ApiClient. On enable, it shows My Account or Login depending on
 * ApiClient.loggedIn. From Start onward, it switches pages on the LoggedIn and LoggedOut events.
 * Opening My Account initializes the ProfileViewerParent on that page and wires its back and
 * settings buttons to this class.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

namespace Server
{
    public class AccountPageUI : MonoBehaviour
    {
        [SerializeField] private GameObject loginPage;
        [SerializeField] private GameObject registrationPage;
        [SerializeField] private GameObject passwordResetPage;
        [SerializeField] private GameObject myAccountPage;
        [SerializeField] private GameObject accountSettingsPage;

        private ProfileViewerParent profileViewerParent;

        private void OnEnable()
        {
            if (ApiClient.loggedIn)
            {
                GoToMyAccount();
                return;
            }

            GoToLogin();
        }

        private void Start()
        {
            ApiClient.LoggedIn += LoggedIn;
            ApiClient.LoggedOut += LoggedOut;

            // The ApiClient events are static and outlive this object, so they are removed when a
            // scene unloads.
            SceneManager.sceneUnloaded += OnSceneUnloaded;
        }

        /// <summary>
        /// This runs on the first unload of any scene, not only this one, and removes itself along
        /// with the login handlers.
        /// </summary>
        private void OnSceneUnloaded(Scene arg0)
        {
            ApiClient.LoggedIn -= LoggedIn;
            ApiClient.LoggedOut -= LoggedOut;
            SceneManager.sceneUnloaded -= OnSceneUnloaded;
        }

        private void LoggedOut(object sender, System.EventArgs e)
        {
            GoToLogin();
        }

        private void LoggedIn(object sender, System.EventArgs e)
        {
            GoToMyAccount();
        }

        public void GoToRegistration()
        {
            loginPage.SetActive(false);
            myAccountPage.SetActive(false);
            passwordResetPage.SetActive(false);
            registrationPage.SetActive(true);
            accountSettingsPage.SetActive(false);
        }

        public void GoToLogin()
        {
            loginPage.SetActive(true);
            registrationPage.SetActive(false);
            myAccountPage.SetActive(false);
            passwordResetPage.SetActive(false);
            accountSettingsPage.SetActive(false);
        }

        public void GoToPasswordReset()
        {
            loginPage.SetActive(false);
            registrationPage.SetActive(false);
            myAccountPage.SetActive(false);
            passwordResetPage.SetActive(true);
            accountSettingsPage.SetActive(false);
        }

        public void GoToMyAccount()
        {
            loginPage.SetActive(false);
            registrationPage.SetActive(false);
            passwordResetPage.SetActive(false);
            myAccountPage.SetActive(true);
            accountSettingsPage.SetActive(false);

            // Subscriptions are made after Initialize, on whichever profileViewer the parent holds
            // at that point.
            profileViewerParent = myAccountPage.GetComponent<ProfileViewerParent>();
            profileViewerParent.Initialize();
            profileViewerParent.profileViewer.PressedBack += BackToMainMenu;
            profileViewerParent.profileViewer.PressedAccountSettings += delegate (object _, System.EventArgs _)
            {
                SoundManager.MenuClick();
                GoToAccountSettings();
            };
        }

        private void GoToAccountSettings()
        {
            loginPage.SetActive(false);
            registrationPage.SetActive(false);
            passwordResetPage.SetActive(false);
            myAccountPage.SetActive(false);
            accountSettingsPage.SetActive(true);
        }

        /// <summary>
        /// Hides the login, registration, reset and account pages, then returns control to the
        /// MainMenu found on a parent object.
        /// </summary>
        private void BackToMainMenu(object sender, System.EventArgs eventArgs)
        {
            loginPage.SetActive(false);
            registrationPage.SetActive(false);
            passwordResetPage.SetActive(false);
            myAccountPage.SetActive(false);
            GetComponentInParent<MainMenu>().BackToMainMenu();
            SoundManager.MenuClick();
        }
    }
}
