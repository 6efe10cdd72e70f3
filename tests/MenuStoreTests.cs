/*
 * Drives the main menu's shops with the Game console. Each test seeds a coin balance, and
 * sometimes a sound setting, through prefs JSON, clicks the shop's buttons, and checks both the
 * printed objects and game.Prefs, the saved values as text. The checks cover what the shops change
 * in the saved state: coins spent, items unlocked, the chosen gun. They also cover what they must
 * leave alone when a buy is refused or only shows a notice.
 */
using Xunit;

namespace Tests
{
    // The main menu's store, armory, weapon carousel and in-app store.
    public class MenuStoreTests
    {
        [Fact]
        public void StoreBuysAWeaponAndSelectsItOnceOwned()
        {
            using var game = new Game(prefs: "{\"Money\": 500}");
            // The first click buys the weapon: 500 coins fall to 200, a price of 300, and the
            // reload sound confirms the purchase.
            Assert.Contains("sound reload_sniper volume 1", game.Do("click Weapon1"));
            Assert.Contains("Coins  text \"200\"", game.Do("show Coins"));
            // A second click after 0.2 seconds selects the weapon now that it is owned. It shows
            // its done and active marks, loses its price, and is saved as gun 1.
            var weapon = game.Do("wait 0.2\nclick Weapon1\nshow Weapon1");
            Assert.Contains("\n  Done1", weapon);
            Assert.Contains("\n  Active1", weapon);
            Assert.DoesNotContain("Price1", weapon);
            Assert.Contains("\"gun1\": \"unlock\"", game.Prefs);
            Assert.Contains("\"Gun\": 1", game.Prefs);
        }

        [Fact]
        public void StoreRefusesAWeaponShortOfCoins()
        {
            using var game = new Game(prefs: "{\"Money\": 100}");
            // The coins label is shown at once, in the middle of its refusal pulse at scale 1.28,
            // and the weapon is shown 0.2 seconds later, still locked.
            var refused = game.Do("click Weapon2\nshow Coins\nwait 0.2\nshow Weapon2");
            Assert.Contains("sound no volume 1", refused);
            Assert.Contains("Coins  scale (1.28, 1.28, 1.28)  text \"100\"", refused);
            Assert.Contains("Lock2", refused);
            Assert.DoesNotContain("\n  Active2", refused);
            // No unlock key is saved for a refused weapon.
            Assert.DoesNotContain("gun2", game.Prefs);
        }

        [Fact]
        public void StoreBuysMapsShowsLevelIconsAndCompletedLevels()
        {
            // The "1" key is saved as unlocked, and the second level icon is marked complete while
            // the first is not.
            using var game = new Game(prefs: "{\"Money\": 450, \"1\": \"unlock\"}");
            var maps = game.Do("show Maps");
            Assert.Contains("AnimalIcon0  pos (-100, -150, 0)  image deer_icon", maps);
            Assert.Contains("AnimalIcon1  pos (100, -150, 0)  image wolf_icon  button\n    Complete1", maps);
            Assert.DoesNotContain("Complete0", maps);
            // Clicking a level icon swaps it to its chosen image and moves the selection frame to
            // that icon's position.
            var chosen = game.Do("click AnimalIcon1\nwait 0.5\nshow Maps");
            Assert.Contains("AnimalIcon1  pos (100, -150, 0)  image wolf_choose", chosen);
            Assert.Contains("LevelSelection  pos (100, -150, 0)", chosen);
            // Buying Taiga takes 450 coins down to 50, a price of 400; its lock goes and its info
            // reads Open.
            Assert.Contains("sound reload_sniper volume 1", game.Do("click TaigaMap"));
            var bought = game.Do("wait 0.2\nshow TaigaMap\nshow Coins");
            Assert.Contains("MapInfo1  text \"Open\"\n", bought);
            Assert.DoesNotContain("TaigaLock", bought);
            Assert.Contains("Coins  text \"50\"", bought);
            // With 50 coins left, the Forest map is refused with the no sound.
            Assert.Contains("sound no volume 1", game.Do("click ForestMap"));
            // Clicking a map that is already owned starts it through the loading screen instead of
            // buying it.
            Assert.Contains("scene Loading", game.Do("click TaigaMap\nshow"));
        }

        [Fact]
        public void FreeStoreShowsItsInAppButtonsOnAGunChangeWithoutGranting()
        {
            using var game = new Game(prefs: "{\"Money\": 10}");
            // Choosing a gun shows the in-app map and weapon buttons, and clicking the weapon one
            // only brings up the No connection notice.
            var shown = game.Do("click Gun1\nshow InAppMap\nshow InAppWeapon\nclick InAppWeapon\nshow NoConnect");
            Assert.Contains("InAppMap  image none  button", shown);
            Assert.Contains("InAppWeapon  image none  button", shown);
            Assert.Contains("NoConnect  text \"No connection\"", shown);
            // Going back to gun 0 hides the in-app button again, and nothing was unlocked along
            // the way.
            Assert.Contains("error: no active object InAppWeapon", game.Do("click Gun0\nshow InAppWeapon"));
            Assert.DoesNotContain("gun1", game.Prefs);
        }

        [Fact]
        public void ArmoryShowsTheChosenModelAndEasesItsBars()
        {
            using var game = new Game();
            // Only the chosen model is active under Models, so Model2 is the first child listed.
            Assert.Contains("Models\n  Model2\n", game.Do("click Gun2\nshow Models"));
            // After a second the bars have eased to the sniper rifle's values, and because that
            // gun needs no purchase, start is offered instead of buy.
            var armory = game.Do("wait 1\nshow Armory");
            Assert.Contains("PowerValue  text \"80\"", armory);
            Assert.Contains("AccuracyBar  image none fill 0.9", armory);
            Assert.Contains("CapacityValue  text \"4\"", armory);
            Assert.Contains("GunTitle  text \"Sniper rifle\"", armory);
            Assert.Contains("StartGun", armory);
            Assert.DoesNotContain("BuyGun", armory);
            Assert.Contains("\"Gun\": 2", game.Prefs);
        }

        [Fact]
        public void WeaponCarouselSnapsAndSavesTheGunWithAClick()
        {
            using var game = new Game();
            var open = game.Do("click CarouselButton\nshow WeaponPanel");
            Assert.DoesNotContain("Shop", open);
            Assert.Contains("CarouselStart", open);
            // A drag left by 15 snaps the carousel to the slot at content position 600. That slot
            // scales to full size, and its gun is saved as 1 with a click sound.
            var snapped = game.Do("click Carousel\nhold Mouse0\naxis Mouse X -15\nwait 0.5\naxis Mouse X 0\nrelease Mouse0\nwait 1\nshow Carousel");
            Assert.Contains("sound click volume 1", snapped);
            Assert.Contains("WeaponContent  pos (600, 0, 0)", snapped);
            Assert.Contains("Slot2  scale (1, 1, 0)  alpha 1", snapped);
            Assert.Contains("CarouselBuy", snapped); // the carbine is not owned yet
            Assert.Contains("\"Gun\": 1", game.Prefs);
            // Closing the carousel keeps the gun it snapped to as the one shown in the armory
            // title.
            Assert.Contains("GunTitle  text \"Carbine\"", game.Do("click CloseCarousel\nshow GunTitle"));
        }

        [Fact]
        public void InAppStoreOnlyShowsItsNoticeAndOffer()
        {
            using var game = new Game(prefs: "{\"Money\": 10}");
            Assert.Contains("NoConnect  text \"No connection\"", game.Do("click CoinPack1\nshow NoConnect"));
            // The notice hides itself within two seconds.
            Assert.Contains("error: no active object NoConnect", game.Do("wait 2\nshow NoConnect"));
            Assert.Contains("OfferPrice  text \"$4.99\"", game.Do("click OfferButton\nshow SpecialOffer"));
            // Buying the offer only closes it, and the coin balance stays at 10 after the in-app
            // buttons, as the final check shows.
            Assert.Contains("error: no active object SpecialOffer", game.Do("click OfferBuy\nclick OfferClose\nshow SpecialOffer"));
            Assert.Contains("Coins  text \"10\"", game.Do("show Coins"));
        }

        [Fact]
        public void MenuSoundsFollowTheSoundSettings()
        {
            // The purchase sound plays at the saved sound volume, 0.5 here instead of 1.
            using (var quiet = new Game(prefs: "{\"Money\": 500, \"SoundVolume\": 0.5}"))
                Assert.Contains("sound reload_sniper volume 0.5", quiet.Do("click Weapon1"));
            // With sound disabled, a successful purchase prints no sound at all.
            using var off = new Game(prefs: "{\"Money\": 500, \"SoundEnabled\": 0, \"SoundVolume\": 0}"); // sound off as the game saves it
            Assert.DoesNotContain("sound", off.Do("click Weapon1"));
        }
    }
}
