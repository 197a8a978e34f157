/*
 * Shows an invincibility effect for three seconds after each damage event from GameManager, and
 * sets GameManager's flag for that time. Nothing happens if health is already 0. At start, the
 * sprite mask takes the equipped skin's icon.
 */
using UnityEngine;
using Cosmetics;

public class InvincibilityFrame : MonoBehaviour
{
    SpriteRenderer spriteRenderer;

    [SerializeField]
    private GameObject invincibilityEffect;
    void Start()
    {
        GameManager.Instance.TookDamage += EnableInvincibilityFrame;
        GetComponent<SpriteMask>().sprite = CosmeticManager.skins[PlayerPrefs.GetInt("equippedSkin", 0)].Icon;
    }

    void EnableInvincibilityFrame()
    {
        if (GameManager.Instance.HealthSystem.GetHP() == 0)
        {
            return;
        }
        GameManager.Instance.invicibilityFrame = true;
        invincibilityEffect.SetActive(true);
        Invoke("EndInvincibility", 3f);
    }

    void EndInvincibility()
    {
        GameManager.Instance.invicibilityFrame = false;
        invincibilityEffect.SetActive(false);
    }
}
