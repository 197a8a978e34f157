/*
 * Drives the shop's two panels, slot 0 for skins and slot 1 for backgrounds, over the arrays
 * CosmeticManager has loaded and sorted. Paging moves a static index, and UpdateUI redraws the
 * slot and picks the button label from saved flags. Equip acts on a tap: it equips an owned item,
 * refuses when coins fall short, asks for a second tap, then calls Buy. Ownership, the equipped
 * index and coins all live in PlayerPrefs, so every state here can be rebuilt from saved values.
 */
using System.Collections;
using System.Collections.Generic;
using GP;
using UnityEngine;
using UnityEngine.UI;
using TMPro;
using Server;

namespace Cosmetics
{
    public class CosmeticsUI : MonoBehaviour
    {
        [SerializeField] private Image[] preview;
        [SerializeField] private TextMeshProUGUI[] title;
        [SerializeField] private TextMeshProUGUI[] equipButtonText;
        [SerializeField] private Button[] equipButton;
        [SerializeField] private AudioSource purchaseSoundEffect;
        [SerializeField] private AudioSource notEnoughMoneySoundEffect;

        /// <summary>
        /// Positions in the sorted cosmetic arrays, shared by every instance and started at the
        /// equipped values in Awake.
        /// </summary>
        public static int skinIndex;
        public static int backgroundIndex;
        /// <summary>
        /// Set by the first tap on a purchasable item. UpdateUI clears it, so paging away or any
        /// redraw cancels a pending purchase.
        /// </summary>
        private bool skinConfirmation;
        private bool backgroundConfirmation;

        private void Awake()
        {
            // The cosmetic arrays must already be loaded here, because UpdateUI indexes them
            // straight away.
            skinIndex = PlayerPrefs.GetInt("equippedSkin", 0);
            backgroundIndex = PlayerPrefs.GetInt("equippedBackground", 0);
            UpdateUI(CosmeticType.Skin);
            UpdateUI(CosmeticType.Background);
        }

        public void ChangeIndex(int change, CosmeticType cosmeticType)
        {
            switch (cosmeticType)
            {
                case CosmeticType.Skin:
                    {
                        // An index past the end goes to 0, and one below 0 counts back from the
                        // end: with five skins, index 0 and change -1 gives -1, then 5 + -1 = 4.
                        skinIndex += change;
                        if (skinIndex > CosmeticManager.skins.Length - 1)
                        {
                            skinIndex = 0;
                        }
                        else if (skinIndex < 0)
                        {
                            skinIndex = CosmeticManager.skins.Length + skinIndex; // correct formula for subtraction
                        }
                    }
                    break;
                case CosmeticType.Background:
                    {
                        backgroundIndex += change;
                        if (backgroundIndex > CosmeticManager.backgrounds.Length - 1)
                        {
                            backgroundIndex = 0;
                        }
                        else if (backgroundIndex < 0)
                        {
                            backgroundIndex = CosmeticManager.backgrounds.Length + backgroundIndex;
                        }
                    }
                    break;
                default: break;
            }
        }

        /// <summary>
        /// Restores the normal label two seconds after the not-enough-money message.
        /// </summary>
        IEnumerator UpdateUIAutomatically(CosmeticType cosmeticType)
        {
            yield return new WaitForSeconds(2);
            UpdateUI(cosmeticType);
        }

        public void UpdateUI(CosmeticType cosmeticType)
        {
            // i picks the UI slot in the serialized arrays and type is the key prefix, so a saved
            // flag reads as Skin or Background plus AnimationName.
            int index = 0, i = 0;
            string type = "";
            CosmeticItem[] cosmetics = new CosmeticItem[0];

            switch (cosmeticType)
            {
                case CosmeticType.Skin:
                    index = skinIndex;
                    i = 0;
                    type = "Skin";

                    skinConfirmation = false;
                    cosmetics = CosmeticManager.skins;
                    break;
                case CosmeticType.Background:
                    index = backgroundIndex;
                    i = 1;
                    type = "Background";

                    backgroundConfirmation = false;
                    cosmetics = CosmeticManager.backgrounds;
                    break;
                default:
                    break;
            }

            title[i].text = cosmetics[index].Name;
            title[i].alpha = 1f;
            preview[i].sprite = cosmetics[index].Icon;
            equipButton[i].gameObject.GetComponent<Image>().color = Color.white;

            //if purchased and this cosmetic is selected
            if (PlayerPrefs.GetInt(type + cosmetics[index].AnimationName, 0) == 1 && PlayerPrefs.GetInt("equipped" + type, 0) == index)
            {
                // Only the equipped item disables its button and stops here; every other state
                // reaches the line that re-enables it.
                equipButtonText[i].text = "Equipped";
                equipButton[i].interactable = false;
                equipButton[i].gameObject.GetComponent<Image>().color = new Color(100 / 255f, 100 / 255f, 100 / 255f);
                return;
            }
            //if this cosmetic has been purchased
            else if (PlayerPrefs.GetInt(type + cosmetics[index].AnimationName, 0) == 1)
            {
                equipButtonText[i].text = "Equip";
            }
            //if not purchased currently
            else if (cosmetics[index].purchasable)
            {
                equipButtonText[i].text = cosmetics[index].Price.ToString() + " coins";
            }
            else
            {
                equipButtonText[i].text = "Locked";
                equipButton[i].image.color = UnityEngine.Color.grey;
                title[i].alpha = 0.75f;
            }
            equipButton[i].interactable = true;
        }

        public void Equip(CosmeticType cosmeticType)
        {
            int index = 0, i = 0;
            string type = "";
            bool confirmation = false;
            CosmeticItem[] cosmetics = new CosmeticItem[0];

            switch (cosmeticType)
            {
                case CosmeticType.Skin:
                    index = skinIndex;
                    i = 0;
                    type = "Skin";
                    confirmation = skinConfirmation;
                    cosmetics = CosmeticManager.skins;
                    break;
                case CosmeticType.Background:
                    index = backgroundIndex;
                    i = 1;
                    type = "Background";
                    confirmation = backgroundConfirmation;
                    cosmetics = CosmeticManager.backgrounds;
                    break;
                default:
                    break;
            }

            // For an owned item, equipping just saves its index as equippedSkin or
            // equippedBackground and redraws.
            if (PlayerPrefs.GetInt(type + cosmetics[index].AnimationName, 0) == 1)
            {
                PlayerPrefs.SetInt("equipped" + type, index);
                UpdateUI(cosmeticType);
            }
            else if (cosmetics[index].purchasable)
            {
                // Coins are read fresh from PlayerPrefs on every tap, so spending elsewhere is
                // seen at once.
                if (PlayerPrefs.GetInt("money", 0) < cosmetics[index].Price)
                {
                    equipButton[i].GetComponent<Animator>().Play("notenoughmoney", 0);
                    notEnoughMoneySoundEffect.Play();
                    equipButtonText[i].text = "Not enough money";
                    StartCoroutine(UpdateUIAutomatically(cosmeticType));
                }
                else if (!confirmation)
                {
                    // confirmation is a local copy, so the switch below writes it back to the
                    // matching field for the next tap to find.
                    equipButtonText[i].text = "Are you sure?";
                    confirmation = true;
                    //Set proper confirmation
                    switch (cosmeticType)
                    {
                        case CosmeticType.Skin:
                            {
                                skinConfirmation = confirmation;
                                break;
                            }
                        case CosmeticType.Background:
                            {
                                backgroundConfirmation = confirmation;
                                break;
                            }
                        default:
                            break;
                    }
                }
                else
                {
                    // Coins are checked again before buying, so the second tap does nothing if the
                    // balance fell below the price since the first tap.
                    if (PlayerPrefs.GetInt("money", 0) >= cosmetics[index].Price)
                    {
                        Buy(cosmeticType);
                    }
                }
            }
            else if (!cosmetics[index].purchasable)
            {
                // Items that cannot be bought show their unlockReason on the button instead of a
                // price.
                equipButton[i].GetComponent<Animator>().Play("notenoughmoney", 0);
                equipButtonText[i].text = cosmetics[index].unlockReason;
            }
        }

        /// <summary>
        /// Buys the item currently shown without equipping it; the redraw then offers Equip for
        /// another tap. Callers must check the balance first, because Buy itself subtracts without
        /// a check.
        /// </summary>
        public void Buy(CosmeticType cosmeticType)
        {
            int index = 0;
            string type = "";
            CosmeticItem[] cosmetics = new CosmeticItem[0];

            switch (cosmeticType)
            {
                case CosmeticType.Skin:
                    index = skinIndex;
                    type = "Skin";
                    cosmetics = CosmeticManager.skins;
                    break;
                case CosmeticType.Background:
                    index = backgroundIndex;
                    type = "Background";
                    cosmetics = CosmeticManager.backgrounds;
                    break;
                default:
                    break;
            }

            int totalPurchased = PlayerPrefs.GetInt("totalPurchased" + type, 0);

            // With 500 coins and a price of 200 the balance becomes 300, and the owned flag and
            // the totalPurchased count go up together.
            PlayerPrefs.SetInt("money", PlayerPrefs.GetInt("money", 0) - cosmetics[index].Price);
            PlayerPrefs.SetInt(type + cosmetics[index].AnimationName, 1);
            purchaseSoundEffect.Play();
            PlayerPrefs.SetInt("totalPurchased" + type, 1 + totalPurchased);
            Debug.Log("totalPurchased" + type);
            UpdateUI(cosmeticType);
        }

        /// <summary>
        /// Sends the saved equipped skin index, a position in the sorted skins array, only when
        /// ApiClient reports a login.
        /// </summary>
        public void SubmitSelectedSkin()
        {
            if (ApiClient.loggedIn)
            {
                ApiClient.SetSelectedSkin(PlayerPrefs.GetInt("equippedSkin"));
            }
        }
    }
}

/// <summary>
/// Skin and Background select the arrays, the UI slots 0 and 1, and the key words used throughout
/// the shop.
/// </summary>
public enum CosmeticType
{
    Skin, Background
}
