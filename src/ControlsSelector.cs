/*
 * Keeps the control-method dropdown and the "controlMethod" preference in step. Selecting a method
 * saves its index, enabling reads the index back into the dropdown, and the configure button shows
 * only for method 0.
 */
using UnityEngine;
using UnityEngine.UI;
using TMPro;

public class ControlsSelector : MonoBehaviour
{
    private int index;
    public TMP_Dropdown controlsDropdown;

    public Button configureButton;


    public void SelectControlMethod(int newIndex)
    {
        PlayerPrefs.SetInt("controlMethod", newIndex);
        index = newIndex;
        ConfigureButtonAppear(index);
    }
    private void OnEnable() {
        index = PlayerPrefs.GetInt("controlMethod", 0);
        controlsDropdown.value = index;
        ConfigureButtonAppear(index);
    }

    private void ConfigureButtonAppear(int index)
    {
        // Only index 0 shows the configure button; any other index hides it.
        if (index == 0)
        {
            configureButton.gameObject.SetActive(true);
            return;
        }
        configureButton.gameObject.SetActive(false);
    }
}
