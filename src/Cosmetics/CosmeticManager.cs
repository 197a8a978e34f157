/*
 * Loads every cosmetic asset of a type from Resources, orders them by MenuOrder, and counts how
 * many the player owns from saved flags, storing that total and raising events. The shop indexes
 * these sorted static arrays, and its saved equipped indexes refer to them, so LoadSkins and
 * LoadBackgrounds must run before the shop is shown.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace Cosmetics
{
    public static class CosmeticManager
    {
        public static CosmeticItem[] skins;
        public static CosmeticItem[] backgrounds;

        public delegate void LoadedCosmetics(CosmeticType cosmeticType);
        public delegate void CountedCosmetics(string type);
        public static event LoadedCosmetics OnLoadedCosmetics;
        public static event CountedCosmetics OnCountedCosmetics;

        public static void LoadSkins()
        {
            skins = Resources.LoadAll("Skin", typeof(CosmeticItem)).Cast<CosmeticItem>().ToArray();
            skins = SortCosmetics(skins);
            CalculateOwnedCosmetics(CosmeticType.Skin, "Skin", skins);
        }

        public static void LoadBackgrounds()
        {
            backgrounds = Resources.LoadAll("Background", typeof(CosmeticItem)).Cast<CosmeticItem>().ToArray();
            backgrounds = SortCosmetics(backgrounds);
            CalculateOwnedCosmetics(CosmeticType.Background, "Background", backgrounds);
        }

        private static CosmeticItem[] SortCosmetics(CosmeticItem[] cosmetics)
        {
            List<CosmeticItem> newCosmetics = new List<CosmeticItem>();
            // Builds the result by walking order numbers 0 to Length-1 and collecting the matching
            // items, so items with orders 2, 0, 1 come out as 0, 1, 2. Items whose order falls
            // outside that range are left out.
            for (int i = 0; i < cosmetics.Length; i++)
            {
                for (int x = 0; x < cosmetics.Length; x++)
                {
                    if (cosmetics[x].MenuOrder == i)
                    {
                        newCosmetics.Add(cosmetics[x]);
                    }
                }

                if (i == cosmetics.Length - 1)
                {
                    cosmetics = newCosmetics.ToArray();
                }
            }
            return cosmetics;
        }

        public static void CalculateOwnedCosmetics(CosmeticType cosmeticType, string typeOfCosmetic, CosmeticItem[] cosmetics)
        {
            int totalPurchasedSkins = 0;
            for (int i = 0; i < cosmetics.Length; i++)
            {
                if (PlayerPrefs.GetInt(typeOfCosmetic + cosmetics[i].AnimationName, 0) == 1)
                {
                    totalPurchasedSkins++;
                }

                // The total is stored and the events fire only on the last item, so an empty array
                // stores nothing and fires no event.
                if (i == cosmetics.Length - 1)
                {
                    PlayerPrefs.SetInt("totalPurchased" + typeOfCosmetic, totalPurchasedSkins); 
                    OnLoadedCosmetics?.Invoke(cosmeticType);
                    OnCountedCosmetics?.Invoke(typeOfCosmetic);
                }
            }
        }
    }
}
