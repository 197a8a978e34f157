/*
 * Shows the top five leaderboard scores in fixed rows, and opens profile or full-leaderboard views
 * on the parent Canvas. RefreshLeaderboard clears and hides the rows, then asks ApiClient for the
 * best score per user in descending order. It fills one row per entry and reveals the rows.
 * CheckProfile uses the entries from the last refresh, so a refresh must have completed first.
 */
using UnityEngine;
using TMPro;
using System.Threading.Tasks;
using System;
using Server.Responses;
using Types;

namespace Server
{
    public class LeaderboardUI : MonoBehaviour
    {
        [SerializeField] private TextMeshProUGUI[] nameTexts;
        [SerializeField] private TextMeshProUGUI[] scoreTexts;
        [SerializeField] private GameObject[] checkProfileButtons;
        [SerializeField] private bool refreshOnEnable;
        [SerializeField] private GameObject fullLeaderboardPrefab;
        private GameObject fullLeaderboard;
        [SerializeField] private GameObject loadableElements;
        [SerializeField] private GameObject profilePagePrefab;
        
        private GameObject profilePage;
        private ProfileViewer profileViewer;

        private LeaderboardEntry[] entries;

        /// <summary>
        /// Because this is async void, an exception from the fetch is not observed by whoever
        /// enabled the object.
        /// </summary>
        private async void OnEnable()
        {
            if (refreshOnEnable)
            {
                await RefreshLeaderboard();
            }
        }

        public async Task RefreshLeaderboard()
        {
            loadableElements.SetActive(false);

            // Assumes each of the three row arrays holds at least five elements.
            for (int i = 0; i < 5; i++)
            {
                nameTexts[i].text = "";
                scoreTexts[i].text = "";
                checkProfileButtons[i].SetActive(false);
            }

            LeaderboardWrapper leaderboardWrapper = await ApiClient.GetLeaderboard("?count=5&orderBy=score&onlyBest=true&descending=true");
            entries = leaderboardWrapper.Entries;

            // Rows beyond the returned count stay blank, with their buttons hidden.
            for (var i = 0; i < entries.Length; i++)
            {
                var entry = entries[i];
                nameTexts[i].text = entry.User.Username;
                scoreTexts[i].text = entry.Score.ToString();
                checkProfileButtons[i].SetActive(true);
            }

            loadableElements.SetActive(true);
        }

        public void ViewMore()
        {
            SoundManager.MenuClick();
            fullLeaderboard = Instantiate(fullLeaderboardPrefab, GetComponentInParent<Canvas>().gameObject.transform);
        }

        public void CheckProfile(int placing)
        {
            SoundManager.MenuClick();
            // placing is 1-based, so button 1 shows entries[0].
            var entry = entries[placing - 1];
            profilePage = Instantiate(profilePagePrefab, GetComponentInParent<Canvas>().gameObject.transform);
            profileViewer = profilePage.GetComponent<ProfileViewer>();

            profileViewer.GetUser(entry.User.Id);

            profileViewer.PressedBack += CloseProfileView;
        }

        private void CloseProfileView(object sender, EventArgs e)
        {
            // Unsubscribes before destroying, so the handler does not outlive the page.
            profileViewer.PressedBack -= CloseProfileView;
            Destroy(profilePage);
            profilePage = null;
            profileViewer = null;
        }
    }
}
