/*
 * When SecretCode is called, fetches the TMP input field on this object and stores it.
 */
using UnityEngine;
using TMPro;

public class SecretSkin : MonoBehaviour
{
    TMP_InputField inputField;
    public void SecretCode()
    {
        inputField = gameObject.GetComponent<TMP_InputField>();
    }
}
