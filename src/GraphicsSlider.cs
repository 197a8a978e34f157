/*
 * Component with no behaviour; both Start and Update are empty.
 */
using UnityEngine;
using UnityEngine.UI;

public class GraphicsSlider : MonoBehaviour
{

    void Start()
    {
        
    }

    void Update()
    {
        
    }
}
