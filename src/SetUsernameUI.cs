/*
 * Edits the account username. When the panel opens, the field is filled from the current session.
 * The entered name is sent to the server; on success the session copy is updated and the parent
 * selector is shown, and on failure the exception message is shown.
 */
using System;
using System.Threading.Tasks;
using TMPro;
using UnityEngine;

public class SetUsernameUI : MonoBehaviour
{
    [SerializeField]
    private TMP_InputField usernameInput;
    [SerializeField]
    private TextMeshProUGUI errorText;

    AccountSettingsUI accountSettingsUI;

    private void Awake()
    {
        accountSettingsUI = GetComponentInParent<AccountSettingsUI>();
    }

    private void OnEnable()
    {
        // With no session, the field is set to null.
        usernameInput.text = Server.ApiClient.session?.User.Username;
        errorText.text = "";
    }
    public void PressSetUsername()
    {
        _ = SetUsername();
    }
    private async Task SetUsername()
    {
        try
        {
            await Server.ApiClient.SetUsername(usernameInput.text);
            Server.ApiClient.session.User.Username = usernameInput.text;
            accountSettingsUI.GoToSelector();
        }
        catch (Exception exception)
        {
            errorText.text = exception.Message;
        }
    }
}
