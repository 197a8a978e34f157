/*
 * Sets this object's sprite to the second extra sprite of the equipped skin or background, as
 * picked by cosmeticType. The index is read from "equippedSkin" or "equippedBackground", default
 * 0, so Startup's loading of CosmeticManager must come before this Start.
 */
using Cosmetics;
using UnityEngine;

public class SwitchToExtraSprite2 : MonoBehaviour
{
    [SerializeField]
    private CosmeticType cosmeticType;
    void Start()
    {
        string playerPrefsString = "";
        CosmeticItem[] cosmetics = new CosmeticItem[0];

        if (cosmeticType == CosmeticType.Skin)
        {
            playerPrefsString = "Skin";
            cosmetics = CosmeticManager.skins;
        }
        else if (cosmeticType == CosmeticType.Background)
        {
            playerPrefsString = "Background";
            cosmetics = CosmeticManager.backgrounds;
        }

        gameObject.GetComponent<SpriteRenderer>().sprite =
            cosmetics[PlayerPrefs.GetInt("equipped" + playerPrefsString, 0)].extraSprite2;
    }
}
