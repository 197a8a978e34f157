/*
 * Holds one cosmetic's data as a project asset created from the Cosmetic Item menu. The shop reads
 * its name, icon, price, menu order and purchasable flag, and its animation name forms the saved
 * ownership key.
 */
using UnityEngine;
using GP;
using UnityEngine.Video;

namespace Cosmetics
{
    [CreateAssetMenu(fileName ="New Cosmetic", menuName ="Cosmetic Item")]
    public class CosmeticItem : ScriptableObject
    {
        [SerializeField] private string cosmeticName;
        /// <summary>
        /// Joined to the type word, as in Skin plus this name, to make the saved key that marks the
        /// item owned, so it must be unique within a type.
        /// </summary>
        [SerializeField] private string animationName;
        [SerializeField] private int price;
        [SerializeField] private int menuOrder;

        public Sprite Icon;
        public AnimationClip cosmetic;
        public AnimationClip secondAnimation;
        public AudioClip audioClip;
        public AudioClip audioClip2;
        public Sprite extraSprite1;
        public Sprite extraSprite2;
        public Sprite extraSprite3;
        public VideoClip videoClip;
        public GameObject effects;
        public string unlockReason;
        public string longUnlockExplanation;
        public bool flippable;

        public string Name
        {
            get { return cosmeticName; }
        }
        public string AnimationName
        {
            get { return animationName; }
        }
        public int Price
        {
            get { return price; }
        }
        public int MenuOrder
        {
            get { return menuOrder; }
        }

        /// <summary>
        /// False makes the shop show Locked and the unlock reason instead of a price.
        /// </summary>
        public  bool purchasable = true;
    }
}
