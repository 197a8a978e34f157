/*
 * Stores the chosen control scheme in PlayerPrefs under "controls" and shows the matching
 * highlight. Scheme 1, which is also the default, activates the first background; scheme 2
 * activates the second; any other value changes neither.
 */
using UnityEngine;

public class SetControlsMethod : MonoBehaviour
{
    [SerializeField]
    private GameObject buttonBg1, buttonBg2;
    public void ChangeControls(int controls)
    {
        PlayerPrefs.SetInt("controls", controls);

        Color();
    }
    private void Color()
    {
        if (PlayerPrefs.GetInt("controls", 1) == 1)
        {
            buttonBg1.SetActive(true);
            buttonBg2.SetActive(false);
        }
        else if(PlayerPrefs.GetInt("controls", 1) == 2)
        {
            buttonBg2.SetActive(true);
            buttonBg1.SetActive(false);
        }
    }
    void OnEnable()
    {
        Color();
    }
}
