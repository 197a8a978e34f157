/*
 * Two-step account removal panel: the first page requests a removal code by email, and the second
 * takes that code and submits the removal. Enabling the panel always returns to the first page.
 * Each page switch clears that page's error text, and the code field on the second page.
 * Exceptions from the API client are shown in the error text of the page that made the call.
 */
using UnityEngine;
using TMPro;

public class RemoveAccountUI : MonoBehaviour
{
    [SerializeField] TextMeshProUGUI firstErrorText;
    [SerializeField] TextMeshProUGUI secondErrorText;
    
    [SerializeField] TextMeshProUGUI sentEmailText;

    [SerializeField] TMP_InputField removalCodeInput;

    [SerializeField] GameObject sendRemovalSessionPage;
    [SerializeField] GameObject finishRemovalPage;

    private void OnEnable()
    {
        GoToSendSessionPage();
    }

    void GoToSendSessionPage() 
    {
        sendRemovalSessionPage.SetActive(true);
        finishRemovalPage.SetActive(false);
        firstErrorText.text = "";
    }

    void GoToFinishRemovalPage() 
    {
        sendRemovalSessionPage.SetActive(false);
        finishRemovalPage.SetActive(true);
        secondErrorText.text = "";
        removalCodeInput.text = "";

    }

    public void PressSendRemovalSession() 
    {
        SendRemovalSession();
    }

    async System.Threading.Tasks.Task SendRemovalSession() 
    {
        try
        {
            await Server.ApiClient.SendRemovalSession();

            // The page only advances after the code request completes without error.
            GoToFinishRemovalPage();

            // The address shown comes from the saved email preference, not from any input on this
            // panel.
            sentEmailText.text = "Account Removal code sent to " + PlayerPrefs.GetString("email");
        }
        catch(System.Exception e)
        {
            firstErrorText.text = e.Message;
        }
    }

    public void PressRemoveAccount() 
    {
        RemoveAccount();
    }

    async System.Threading.Tasks.Task RemoveAccount() 
    {
        try
        {
            await Server.ApiClient.RemoveAccount(removalCodeInput.text);
        }
        catch (System.Exception e)
        {
            secondErrorText.text = e.Message;
        }
    }
}
