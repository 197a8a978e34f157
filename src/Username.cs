/*
 * Binds an input field to the saved username: the field shows it on load, and SwitchedUsername
 * saves the text in lower case.
 */
using TMPro;
using UnityEngine;

public class Username : MonoBehaviour
{
    TMP_InputField usernameText;
    void Awake()
    {
        usernameText = GetComponent<TMP_InputField>();
        usernameText.text = PlayerPrefs.GetString("username", "Enter your username");
    }
    public void SwitchedUsername()
    {
        PlayerPrefs.SetString("username", usernameText.text.ToLower());
    }
}
