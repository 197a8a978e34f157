/*
 * Switches the account settings panel between four pages: a selector, and pages for username,
 * email and account removal. Each GoTo method activates exactly one of the four serialized objects
 * and deactivates the other three. Enabling the component always resets the view to the selector.
 */
using UnityEngine;

public class AccountSettingsUI : MonoBehaviour
{
    [SerializeField]
    private GameObject selector;

    [SerializeField]
    private GameObject setUsernamePage;

    [SerializeField]
    private GameObject setEmailPage;

    [SerializeField]
    private GameObject removeAccountPage;

    private void OnEnable()
    {
        // Reopening the settings always lands on the selector, whichever page was open when it was
        // last disabled.
        GoToSelector();
    }

    public void GoToSelector()
    {
        selector.SetActive(true);
        setUsernamePage.SetActive(false);
        setEmailPage.SetActive(false);
        removeAccountPage.SetActive(false);
    }

    public void GoToSetUsernamePage()
    {
        selector.SetActive(false);
        setUsernamePage.SetActive(true);
        setEmailPage.SetActive(false);
        removeAccountPage.SetActive(false);
    }

    public void GoToSetEmailPage()
    {
        selector.SetActive(false);
        setUsernamePage.SetActive(false);
        setEmailPage.SetActive(true);
        removeAccountPage.SetActive(false);
    }

    public void GoToRemoveAccountPage()
    {
        selector.SetActive(false);
        setUsernamePage.SetActive(false);
        setEmailPage.SetActive(false);
        removeAccountPage.SetActive(true);
    }
}
