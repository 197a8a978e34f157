/*
 * Checks that a first launch on a fresh save loads the cosmetics in their sorted order and records
 * one start, a music volume of -15, one owned skin and background, and no exceptions.
 */
using Cosmetics;
using UnityEngine;
using Xunit;
using static Tests.Game;

namespace Tests
{
    public class CosmeticsTests
    {
        [Fact]
        public void LaunchLoadsSortedCosmeticsAndCountsOwned()
        {
            Launch();
            // The order is the game's own sort, not alphabetical; these positions are the indexes
            // that equippedSkin and equippedBackground pick in the other tests.
            Assert.Equal(new[] { "idle", "robot", "trol", "crown", "evilrobot", "tiredrobot" },
                System.Array.ConvertAll(CosmeticManager.skins, s => s.AnimationName));
            Assert.Equal(new[] { "bg", "lab" }, System.Array.ConvertAll(CosmeticManager.backgrounds, s => s.AnimationName));
            Assert.Equal(1, PlayerPrefs.GetInt("totalPurchasedSkin"));
            Assert.Equal(1, PlayerPrefs.GetInt("totalPurchasedBackground"));
            Assert.Equal(1, PlayerPrefs.GetInt("starts"));
            Assert.Equal(-15f, PlayerPrefs.GetFloat("MusicVolume"));
            Assert.False(Active("LoadingScreen"));
            Assert.Equal(0, Engine.exceptions);
        }
    }
}
