/*
 * Two-screen password reset: the email screen requests a reset code for the entered address. The
 * password screen then sends that code with the new password and, on success, returns the parent
 * account page to login. Enabling the object resets to the email screen and clears every input and
 * error text.
 */
using Server;
using System.Threading.Tasks;
using TMPro;
using UnityEngine;

public class ResetPasswordPageUI : MonoBehaviour
{
    [SerializeField] TMP_InputField emailInput;
    [SerializeField] TMP_InputField passwordCodeInput;
    [SerializeField] TMP_InputField passwordInput;

    [SerializeField] TextMeshProUGUI emailSentText;
    [SerializeField] TextMeshProUGUI emailErrorText;
    [SerializeField] TextMeshProUGUI passwordErrorText;

    [SerializeField] GameObject emailScreen;
    [SerializeField] GameObject passwordScreen;

    AccountPageUI accountPageUI;

    private void Awake()
    {
        accountPageUI = GetComponentInParent<AccountPageUI>();
    }

    public void PressNext()
    {
        SendPasswordSession();
    }

    async Task SendPasswordSession()
    {
        try
        {
            await ApiClient.SendPasswordSession(emailInput.text);

            // The screen advances only once the code request has completed without error.
            SetPage(1);

            // The confirmation reads the email input again, so it shows the address the code was
            // requested for.
            emailSentText.text = "Password code sent to " + emailInput.text;
        }
        catch(System.Exception e)
        {
            emailErrorText.text = e.Message;
            throw;
        }
    }

    public void PressFinish()
    {
        SetPassword();
    }

    async Task SetPassword()
    {
        try
        {
            await ApiClient.SetPassword(passwordCodeInput.text, passwordInput.text);

            accountPageUI.GoToLogin();
        }
        catch(System.Exception e)
        {
            // On failure the password screen stays open with its inputs intact, so the user can
            // retry.
            passwordErrorText.text = e.Message;
        }
    }

    private void OnEnable()
    {
        SetPage(0);

        emailInput.text = "";
        emailErrorText.text = "";
        passwordCodeInput.text = "";
        passwordInput.text = "";
        passwordErrorText.text = "";
    }

    /// <summary>
    /// 0 shows the email screen and 1 the password screen; any other value leaves both as they are.
    /// </summary>
    void SetPage(int page)
    {
        //email
        if(page == 0)
        {
            emailScreen.SetActive(true);
            passwordScreen.SetActive(false);
        }
        else if(page == 1)
        {
            emailScreen.SetActive(false);
            passwordScreen.SetActive(true);
        }
    }
}
