/*
 * A log-in form. Each time it opens, it fills in the saved email and clears the password and error
 * text. Pressing log in sends both fields to the server, and any exception's message is shown in
 * the error text.
 */
using System.Threading.Tasks;

using UnityEngine;
using TMPro;

public class LoginPageUI : MonoBehaviour
{

    [SerializeField]
    private TMP_InputField emailField;
    [SerializeField]
    private TMP_InputField passwordField;
    [SerializeField]
    private TextMeshProUGUI errorText;

    private void OnEnable() 
    {
        emailField.text = PlayerPrefs.GetString("email");
        passwordField.text = "";

        errorText.text = "";    
    }

    public void PressLogIn() 
    {
        LogIn();
    }

    private async Task LogIn() 
    {
        try 
        {
            await Server.ApiClient.LogIn(emailField.text, passwordField.text, true);
        }
        catch (System.Exception e)
        {
            errorText.text = e.Message;
        }
    }
}
