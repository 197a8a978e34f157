/*
 * Runs a two-page email change: the first page asks the server for a code, and the second sends
 * that code with a new address. Each button starts an async call without awaiting it, and any
 * exception's message is shown in that page's error text. On success the new address is saved
 * under the "email" key, and control returns to the selector of the parent AccountSettingsUI.
 */
using System;
using System.Threading.Tasks;
using TMPro;
using UnityEngine;

public class SetEmailUI : MonoBehaviour
{
    [SerializeField]
    private TextMeshProUGUI firstErrorText;
    [SerializeField]
    private TextMeshProUGUI secondErrorText;
    [SerializeField]
    private TextMeshProUGUI sentEmailText;

    [SerializeField]
    private TMP_InputField emailCodeInput;
    [SerializeField]
    private TMP_InputField newEmailInput;

    [SerializeField]
    private GameObject sendEmailPage;
    [SerializeField]
    private GameObject enterNewEmailPage;

    AccountSettingsUI accountSettingsUI;

    private void Awake()
    {
        // Looked up once here; ChangeEmail needs it to leave this panel after a successful change.
        accountSettingsUI = GetComponentInParent<AccountSettingsUI>();
    }
    private void OnEnable()
    {
        // Each time the panel opens it starts again at the code-request page.
        GoToSendEmailPage();
    }

    void GoToSendEmailPage()
    {
        sendEmailPage.SetActive(true);
        enterNewEmailPage.SetActive(false);
        firstErrorText.text = "";
    }

    void GoToEnterNewEmailPage()
    {
        sendEmailPage.SetActive(false);
        enterNewEmailPage.SetActive(true);
        // Clears earlier errors and inputs so a new attempt starts empty.
        secondErrorText.text = "";
        emailCodeInput.text = "";
        newEmailInput.text = "";
    }

    public void PressSendEmailSession()
    {
        _ = SendEmailSession();
    }

    private async Task SendEmailSession()
    {
        try
        {
            await Server.ApiClient.SendEmailSession();
            GoToEnterNewEmailPage();
            // Shows the address still stored, because the change has not happened yet.
            sentEmailText.text = "Email code sent to " + PlayerPrefs.GetString("email");
        }
        catch (Exception exception)
        {
            firstErrorText.text = exception.Message;
        }
    }

    public void PressChangeEmailButton()
    {
        _ = ChangeEmail();
    }

    private async Task ChangeEmail()
    {
        try
        {
            await Server.ApiClient.SetEmail(emailCodeInput.text, newEmailInput.text);
            // Reached only when the server call did not throw, so the stored address, which
            // Startup's automatic login reads, follows the server.
            PlayerPrefs.SetString("email", newEmailInput.text);
            accountSettingsUI.GoToSelector();
        }
        catch (Exception exception)
        {
            secondErrorText.text = exception.Message;
        }
    }
}
