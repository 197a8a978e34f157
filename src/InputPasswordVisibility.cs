/*
 * Toggles the attached input field between masked and plain text, starting masked.
 */
using UnityEngine;
using TMPro;

public class InputPasswordVisibility : MonoBehaviour
{
    TMP_InputField passwordField;

    // Start is called before the first frame update
    void Start()
    {
        passwordField = GetComponent<TMP_InputField>();
        SetPasswordVisibility(false);
    }

    public void SetPasswordVisibility(bool visible)
    {
        passwordField.contentType = visible ? TMP_InputField.ContentType.Standard : TMP_InputField.ContentType.Password;
        // Deactivating and then reactivating the field refreshes it, so the new content type
        // applies to text already entered.
        passwordField.DeactivateInputField();
        passwordField.ActivateInputField();
    }
}
