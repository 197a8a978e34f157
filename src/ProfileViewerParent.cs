/*
 * Each call rebuilds the profile page from its prefab, destroying any previous page, then loads
 * the signed-in user's profile with the personal buttons shown.
 */
using UnityEngine;

public class ProfileViewerParent : MonoBehaviour
{
    [SerializeField] GameObject profilePagePrefab;
    GameObject profilePage;

    public ProfileViewer profileViewer;

    public async void Initialize()
    {
        if(profilePage != null) 
        {
            Destroy(profilePage);
        }

        profilePage = Instantiate(profilePagePrefab, transform);

        profileViewer = profilePage.GetComponent<ProfileViewer>();

        profileViewer.showPersonalButtons = true;

        // With no session the id passed is null.
        await profileViewer.GetUser(Server.ApiClient.session?.User.Id);
    }
}
