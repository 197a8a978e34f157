/*
 * Spends a wipe when the UseWipe input fires or UserWipe is called. It needs at least one wipe, a
 * game that is not over, and a nonzero time scale; then it decrements the count and spawns the
 * "Wipe" resource under the WipeParent object.
 */
using UnityEngine;

public class WipeManager : MonoBehaviour
{
    Controls _controls;

    Object wipe;
    void Awake()
    {
        _controls = new Controls();
        _controls.CatchCandy.UseWipe.performed += ctx => UserWipe();

        wipe = Resources.Load("Wipe");
    }
    /// <summary>
    /// Input is active only while this component is enabled.
    /// </summary>
    void OnEnable() { _controls.Enable(); }
    void OnDisable() { _controls.Disable(); }


    public void UserWipe()
    {
        if (GameManager.Instance.wipes >= 1)
        {
            Wipe();
        }
    }

    private void Wipe()
    {
        Debug.Log(GameManager.Instance.wipes);
        if (GameManager.Instance.GameOver)
            return;

        if (Time.timeScale == 0)
            return;

        GameManager.Instance.wipes--;

        Instantiate(wipe as GameObject, GameObject.FindGameObjectWithTag("WipeParent").transform);
    }
}
