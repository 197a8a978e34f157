/*
 * Applies the player's equipped cosmetic to this object at start. It picks the skin or background
 * list from CosmeticManager by the serialized type and indexes it with the saved equipped
 * preference. It then either plays the item's animation on the Animator, or turns the Animator off
 * and shows the item's icon sprite, and it can spawn the item's effects. Other components read
 * cosmeticItem afterwards, so it only holds a value once Start has run.
 */
using UnityEngine;
using Cosmetics;

public class CosmeticSwitcher : MonoBehaviour
{
    [SerializeField]
    private CosmeticType selectedCosmeticType;

    private Animator animator;

    [HideInInspector]
    public CosmeticItem cosmeticItem;


    [HideInInspector]
    public bool effects;

    private void Start()
    {
        animator = GetComponent<Animator>();

        SwitchToCosmetic(selectedCosmeticType);
    }

    private void SwitchToCosmetic(CosmeticType cosmeticType)
    {
        if (cosmeticType != selectedCosmeticType)
            return;

        string cosmeticTypeName = "";
        CosmeticItem[] CosmeticItems = new CosmeticItem[0];

        if (cosmeticType == CosmeticType.Skin)
        {
            cosmeticTypeName = "Skin";
            CosmeticItems = CosmeticManager.skins;
        }
        else if (cosmeticType == CosmeticType.Background)
        {
            cosmeticTypeName = "Background";
            CosmeticItems = CosmeticManager.backgrounds;
        }    

        // The key is "equippedSkin" or "equippedBackground", and it defaults to 0, so with nothing
        // saved the first item of the list is used.
        this.cosmeticItem =
            CosmeticItems[PlayerPrefs.GetInt("equipped" + cosmeticTypeName, 0)];



        if (cosmeticItem.cosmetic != null)
        {
            animator.enabled = true;
            // Normalized time 1 starts the state on layer 0 at the end of its clip.
            animator.Play(cosmeticItem.AnimationName, 0, 1);
        }

        else
        {
            animator.enabled = false;
            GetComponent<SpriteRenderer>().sprite = cosmeticItem.Icon;
        }
        // Effects spawn only when the item has an effects prefab and this instance's effects flag
        // is set; parenting them to this transform makes them follow it.
        if (cosmeticItem.effects != null && effects == true)
        {

            Instantiate(cosmeticItem.effects, transform);
        }
    }
}
