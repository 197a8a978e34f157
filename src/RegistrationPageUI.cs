/*
 * Registration form that clears its fields each time it is enabled. Pressing register creates the
 * account, logs in with the same email and password, then switches the parent account page to the
 * user's own account.
 */
using UnityEngine;
using Server;
using TMPro;

public class RegistrationPageUI : MonoBehaviour
{
    [SerializeField] TMP_InputField usernameField;
    [SerializeField] TMP_InputField emailField;
    [SerializeField] TMP_InputField passwordField;

    [SerializeField] TextMeshProUGUI errorText;

    AccountPageUI accountPageUI;

    private void Awake()
    {
        accountPageUI = GetComponentInParent<AccountPageUI>();
    }

    private void OnEnable()
    {
        usernameField.text = "";
        emailField.text = "";
        passwordField.text = "";
        errorText.text = "";
    }

    public void PressRegister()
    {
        Register();
    }

    /// <summary>
    /// An exception from either call stops the sequence and shows its message in the error text, so
    /// a login failure after a successful registration also ends up there.
    /// </summary>
    async System.Threading.Tasks.Task Register()
    {
        try 
        { 
            await ApiClient.Register(usernameField.text, emailField.text, passwordField.text);

            await ApiClient.LogIn(emailField.text, passwordField.text, true);

            accountPageUI.GoToMyAccount();

        } 
        catch(System.Exception e)
        {
            errorText.text = e.Message;
        }
    }
}
