/*
 * Shows a skin's icon by id; an id at or past the end of the loaded skin array falls back to skin
 * 0.
 */
using UnityEngine;
using UnityEngine.UI;

public class SkinViewer : MonoBehaviour
{
    [SerializeField]
    private Image image;
    public void ViewSkin(int id)
    {
        if(id < Cosmetics.CosmeticManager.skins.Length)
            image.sprite = Cosmetics.CosmeticManager.skins[id].Icon;
        else
            image.sprite = Cosmetics.CosmeticManager.skins[0].Icon;
    }
}
