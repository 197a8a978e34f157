/*
 * Sets this object's Image sprite to the icon of the skin at _cosmeticIndex. Preview only
 * subscribes to the cosmetic manager's load event, and the sprite is set when that event next
 * reports that skins have loaded.
 */
using Cosmetics;
using UnityEngine;
using UnityEngine.UI;

namespace Cosmetics
{
    public class PreviewCosmetics : MonoBehaviour
    {

        [SerializeField] int _cosmeticIndex;

        public void Preview()
        {
            ShowSkin();
        }

        void ShowSkin()
        {
            CosmeticManager.OnLoadedCosmetics += OnCosmeticsLoaded;
        }

        void OnCosmeticsLoaded(CosmeticType cosmeticType)
        {
            if (cosmeticType != CosmeticType.Skin)
                return;

            Image image = GetComponent<Image>();
            image.sprite = CosmeticManager.skins[_cosmeticIndex].Icon;
            // The handler removes itself after the first skin load, so later loads do not set the
            // sprite again.
            CosmeticManager.OnLoadedCosmetics -= OnCosmeticsLoaded;
        }

        void OnDestroy()
        {
            // The event is static, so this unsubscribe stops it from calling a destroyed object if
            // skins never loaded.
            CosmeticManager.OnLoadedCosmetics -= OnCosmeticsLoaded;
        }
    }

}
