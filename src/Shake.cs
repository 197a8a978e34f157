/*
 * Fires the shake trigger or the lesser_shake trigger on the assigned camera Animator, one trigger
 * per method.
 */
using UnityEngine;

public class shake : MonoBehaviour
{
    public Animator camAnim;

    public void CamShake()
    {
        camAnim.SetTrigger("shake");
    }

    public void LessCamShake()
    {
        camAnim.SetTrigger("lesser_shake");
    }

}
