/*
 * Drives the main menu's panels with the Game console: locations, missions, the info box, the
 * banner layout, the trophy room, the free bonus, achievements and small animated parts. Each test
 * sets saved values through prefs JSON and steps the menu with scripted clicks, drags and waits.
 * It reads state back from show output, and from call, which prints what a method returned. A
 * panel that has been hidden shows up as an error naming the inactive object, which is how the
 * tests check that buttons and boxes have closed.
 */
using Xunit;

namespace Tests
{
    // The main menu's locations, missions, info panel, banner, trophy room, bonus, achievements and small parts.
    public class MenuTests
    {
        /// <summary>
        /// Shared drag: press, move the mouse left by 14 for half a second, release, then allow one
        /// second for the carousel to snap.
        /// </summary>
        const string Drag = "hold Mouse0\naxis Mouse X -14\nwait 0.5\naxis Mouse X 0\nrelease Mouse0\nwait 1\n";

        [Fact]
        public void LocationsStepWithinTheMapsAndTheCarouselSnaps()
        {
            using var game = new Game();
            // A single step right already reaches the last map, so the strip sits at -800 and only
            // the left button is left.
            var last = game.Do("click RightButton\nwait 1\nshow ChooseLocation");
            Assert.Contains("MapStrip  pos (-800, 0, 0)", last);
            Assert.Contains("LeftButton", last);
            Assert.DoesNotContain("RightButton", last);
            var first = game.Do("click LeftButton\nshow ChooseLocation");
            Assert.Contains("RightButton", first);
            Assert.DoesNotContain("LeftButton", first);
            // The drag snaps the location carousel to content position 1100, where Location2
            // reaches full scale and opacity.
            var snapped = game.Do("click Locations\n" + Drag + "show LocationContent");
            Assert.Contains("LocationContent  pos (1100, 0, 0)", snapped);
            Assert.Contains("Location2  scale (1, 1, 0)  alpha 1", snapped);
        }

        [Fact]
        public void LocationsCannotStepPastTheLast()
        {
            using var game = new Game();
            // The right button hides after one step, so a second click finds no active object and
            // the strip stays at -800.
            Assert.Contains("error: no active object RightButton", game.Do("click RightButton\nclick RightButton"));
            Assert.Contains("MapStrip  pos (-800, 0, 0)", game.Do("wait 1\nshow MapStrip"));
        }

        [Fact]
        public void MissionsSumStarsLockDearOnesAndGrowTheChosen()
        {
            using var game = new Game();
            var missions = game.Do("show ForestMissions");
            Assert.Contains("Star02", missions);
            Assert.DoesNotContain("Star11", missions);
            // The third mission is locked behind six stars, so it shows a lock and a star price,
            // while the second mission has no lock.
            Assert.Contains("Mission2  scale (1, 1, 0.95)  image none  button\n    MissionLock2\n    StarPrice2  text \"6\"", missions);
            Assert.DoesNotContain("MissionLock1", missions);
            Assert.Contains("MissionMoney1  text \"200\"", missions);
            Assert.Contains("MissionTime2  text \"180\"", missions);
            Assert.Contains("NextButton", missions);
            // The chosen mission grows to full scale while the others shrink to 0.9, and its info
            // is shown with Next still available.
            var chosen = game.Do("click Mission1\nwait 0.5\nshow ForestMissions");
            Assert.Contains("Mission1  scale (1, 1, 0)", chosen);
            Assert.Contains("Mission0  scale (0.9, 0.9, 0)", chosen);
            Assert.Contains("MissionInfo1", chosen);
            Assert.Contains("NextButton", chosen);
            // DeactivateAll hides every mission list, so ForestMissions drops out of the panel.
            Assert.DoesNotContain("ForestMissions", game.Do("call MissionPanel BHMissionSelectionPanel.DeactivateAll\nshow MissionPanel"));
        }

        [Fact]
        public void LockedMissionHidesNext()
        {
            using var game = new Game();
            // Choosing a locked mission still shows its info, but Next is withheld so the mission
            // cannot be played.
            var locked = game.Do("click Mission2\nshow ForestMissions");
            Assert.Contains("MissionInfo2", locked);
            Assert.DoesNotContain("NextButton", locked);
        }

        [Fact]
        public void InfoPanelFadesAndBannerLaysOutAndPlayGoesToLoading()
        {
            using var game = new Game();
            // The box fades in and is partly visible 0.05 seconds after opening; half a second
            // later it is fully opaque.
            Assert.Contains("InfoBox  alpha 0.4", game.Do("click MissionInfo0\nwait 0.05\nshow InfoBox"));
            var open = game.Do("wait 0.5\nshow InfoBox");
            Assert.Contains("InfoBox  alpha 1", open);
            Assert.Contains("Hint  text \"Hunt down the animals", open); // the label's text is its key
            // Back fades it out, and once the fade ends the box is deactivated, which is why show
            // then reports no active object.
            Assert.Contains("InfoBox  alpha 0.7", game.Do("click InfoBack\nwait 0.03\nshow InfoBox"));
            Assert.Contains("error: no active object InfoBox", game.Do("wait 0.5\nshow InfoBox"));
            // Turning the banner on reserves 115 units: the menu widget's bottom anchor moves up
            // by 115, the banner takes that strip, the menu scales to 0.85 in height, and its
            // height delta drops to -115.
            var banner = game.Do("call UIRoot BannerSetup.SetBanner true\nshow UIRoot\nshow Menu\ncall Menu RectTransform.get_sizeDelta");
            Assert.Contains("MenuWidget  pos (0, 0, 0)  anchors bottom 115 top 0", banner);
            Assert.Contains("BannerWidget  pos (0, 0, 0)  anchors bottom 0 top 115", banner);
            Assert.Contains("Menu  scale (1, 0.85, 1)", banner);
            Assert.Contains("returned (1280.0, -115.0)", banner); // the width is kept
            // Turning it off restores a zero offset, removes the banner widget and returns the
            // menu to no scale and no height delta.
            var back = game.Do("call UIRoot BannerSetup.SetBanner false\nshow UIRoot\nshow Menu\ncall Menu RectTransform.get_sizeDelta");
            Assert.Contains("MenuWidget  pos (0, 0, 0)  anchors bottom 0 top 0", back);
            Assert.DoesNotContain("BannerWidget", back);
            Assert.Contains("Menu\n", back);
            Assert.Contains("returned (1280.0, 0.0)", back);
            Assert.Contains("scene Loading timeScale 1", game.Do("click PlayButton\nshow"));
        }

        [Fact]
        public void TrophyRoomShowsTakenHeadsAndTheirInfo()
        {
            // Accuracy comes from hits over shots: 2 of 3 gives 66, with the fraction dropped.
            // Only the deer is saved as taken, so the second head stays unknown.
            using var game = new Game(prefs: "{\"Deer\": \"taken\", \"shot\": 3, \"onhit\": 2}");
            var room = game.Do("show TrophyRoom");
            Assert.Contains("DeerHead\n      TrophyName0  text \"RED DEER\"", room);
            Assert.Contains("TrophyText0  text \"A stag's head with twelve points\"", room);
            Assert.Contains("Unknown1\n      TrophyName1  text \"???\"", room);
            Assert.DoesNotContain("WolfHead", room);
            Assert.Contains("Accuracy  text \"66\"", room);
            // The head info box fades in over 0.3 seconds; Space closes it, and so does a second
            // click made while the mouse is held.
            Assert.Contains("HeadInfoBox0  alpha 1", game.Do("click HeadInfo0\nwait 0.3\nshow HeadInfoBox0"));
            Assert.Contains("HeadInfoBox0  alpha 0", game.Do("key Space\nwait 0.3\nshow HeadInfoBox0"));
            Assert.Contains("HeadInfoBox0  alpha 0", game.Do("click HeadInfo0\nwait 0.3\nhold Mouse0\nclick HeadInfo0\nrelease Mouse0\nwait 0.3\nshow HeadInfoBox0"));
            var snapped = game.Do("click TrophyRoom\n" + Drag + "show HeadContent");
            Assert.Contains("sound click volume 1", snapped);
            Assert.Contains("HeadSlot2  alpha 0.99", snapped);
        }

        [Fact]
        public void FreeBonusPaysWhenDueAndCountsDownToTheNext()
        {
            // A bonus date long past is due, so both the button and the timer offer the prize.
            using var game = new Game(prefs: "{\"Money\": 10, \"DateBonusNew\": \"2000-01-01T00:00:00\"}");
            var due = game.Do("show FreeBonus");
            Assert.Contains("BonusButtonText  text \"Get a prize\"", due);
            Assert.Contains("BonusTimer  text \"Get a prize\"", due);
            // Claiming pays 50 coins, 10 becoming 60, disables the button and starts a countdown
            // of just under one hour.
            var paid = game.Do("click BonusButton\nshow FreeBonus\nshow Coins");
            Assert.Contains("BonusButton  image none  button (not interactable)", paid);
            Assert.Contains("BonusButtonText  text \"00:59:5", paid);
            Assert.DoesNotContain("BonusPanel", paid);
            Assert.Contains("Coins  text \"60\"", paid);
            // A date to come is read as written, so the bonus waits for it.
            using var later = new Game(prefs: "{\"DateBonusNew\": \"2099-01-01T00:00:00\"}");
            Assert.Contains("BonusButton  image none  button (not interactable)", later.Do("show FreeBonus"));
            // A saved date 1470 minutes ahead, 24 hours and 30 minutes, shows as 24:29:5x once the
            // first seconds have passed.
            using var dayOff = new Game(prefs: "{\"DateBonusNew\": \"" + System.DateTime.Now.AddMinutes(1470).ToString("s") + "\"}");
            Assert.Contains("BonusButtonText  text \"24:29:5", dayOff.Do("show FreeBonus"));
        }

        [Fact]
        public void AchievementsShowProgressAndPayTheirPrize()
        {
            // 15 shots give a 0.15 fill and 15%, while 10 accurate hits finish the second
            // achievement and leave its prize active.
            using var game = new Game(prefs: "{\"Money\": 10, \"shotall\": 15, \"accuracy\": 10}");
            var list = game.Do("show AchievementList");
            Assert.Contains("Prize0  image none  button (not interactable)", list);
            Assert.Contains("ProgressBar0  image none fill 0.15", list);
            Assert.Contains("Progress0  text \"15%\"", list);
            Assert.Contains("Prize1  image none  button\n", list);
            Assert.Contains("PrizeValue1  text \"200G\"", list);
            Assert.Contains("Progress1  text \"Done\"", list);
            // The prize pays 200, so 10 coins become 210.
            Assert.Contains("Coins  text \"210\"", game.Do("click Prize1\nshow Coins"));
        }

        [Fact]
        public void PrizesAlreadyTakenAreNotPaidAgain()
        {
            using var game = new Game(prefs: "{\"Money\": 10, \"accuracy\": 10, \"DateBonusNew\": \"2000-01-01T00:00:00\"}");
            // The bonus pays 50 and the prize 200 only once each, so 10 becomes 260 and the second
            // bonus click adds nothing.
            Assert.Contains("Coins  text \"260\"", game.Do("click BonusButton\nclick Prize1\nclick BonusButton\nshow Coins"));
            // Checking the achievement again does not bring back its prize button.
            Assert.Contains("error: no active object Prize1", game.Do("call Achievement1 AchivementsUnlock.Check\nclick Prize1"));
            // Restart starts a new game on the same saved values, and neither the bonus nor the
            // prize is paid again.
            using var again = game.Restart();
            Assert.Contains("Coins  text \"260\"", again.Do("click BonusButton\nshow Coins"));
            Assert.DoesNotContain("Prize1", again.Do("show AchievementList"));
        }

        [Fact]
        public void SmallPartsAnimateFitAndTint()
        {
            using var game = new Game();
            // The logo keeps an aspect of 4. The trick image begins empty and switches to its
            // second frame within half a second, while the glow rises from 0.33 to 0.67 over 0.02
            // seconds.
            var first = game.Do("show Logo\nshow Glow");
            Assert.Contains("LogoImage  image logo  aspect 4", first);
            Assert.Contains("Trick  image none", first);
            Assert.Contains("Glow  alpha 0.33", first);
            var later = game.Do("wait 0.5\nshow Logo\nwait 0.02\nshow Glow");
            Assert.Contains("Trick  image trick_2", later);
            Assert.Contains("Glow  alpha 0.67", later);
            // The preview image is tinted dark grey instead of showing a picture.
            Assert.Contains("Preview  image none color (0.2, 0.2, 0.2, 1)", game.Do("show Preview"));
        }
    }
}
