/*
 * Lets each button pass its serialized cosmetic type to CosmeticsUI; paging changes the index
 * first and then redraws, so the new item shows at once.
 */
using UnityEngine;

namespace Cosmetics
{
    public class CosmeticUIButtons : MonoBehaviour
    {
        [SerializeField] private CosmeticType cosmeticType;
        [SerializeField] private CosmeticsUI cosmeticsUI;

        public void Equip()
        {
            cosmeticsUI.Equip(cosmeticType);
        }

        public void PageChange (int change)
        {
            cosmeticsUI.ChangeIndex(change, cosmeticType);
            cosmeticsUI.UpdateUI(cosmeticType);
        }
    }
}
