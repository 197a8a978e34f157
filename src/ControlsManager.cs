using UnityEngine;

public class ControlsManager : MonoBehaviour
{

    public GameObject[] controlMethods;

    // Start is called before the first frame update
    void Start()
    {
        RefreshControls();
    }
    
    public void RefreshControls() 
    {
        for (int i=0; i<=2; i++)
            controlMethods[i].SetActive(false);

        controlMethods[PlayerPrefs.GetInt("controlMethod", 0)].SetActive(true);
    }
}
