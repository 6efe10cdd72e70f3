/*
 * Drives the Forest scene through the Game console, each test starting a fresh program with its
 * own prefs JSON. The tests cover walking and looking, the rifle's and carbine's firing, reloading
 * and ammo counts, and hit effects with the stats they write to prefs. They also cover HUD
 * widgets, the inventory and chest, the slow-motion bullet camera, the flashlight and pause.
 * Assertions match the text that show prints, such as positions, rotations, images, texts, sounds,
 * animations, camera fov, timeScale and cursor state. The exact numbers in them are the game's
 * results after the given waits. Prefs are read back from the file, so a check on them sees only
 * what the game has already written there.
 */
using Xunit;

namespace Tests
{
    // The hunt's player, rifles, HUD, inventory and pause, played from the console.
    public class HuntPlayerTests
    {
        static Game Hunt(string prefs = null) => new Game("Forest", prefs);

        [Fact]
        public void AxesWalkSprintJumpAndTurnTheView()
        {
            // Sensitivity 0.5 and an inverted mouse come from the prefs written before the program
            // starts.
            using var game = Hunt("{\"Sensivity\": 0.5, \"IsInvertedMouse\": 1}");
            Assert.Contains("Player  pos (0, 1, 3.93)", game.Do("axis Vertical 1\nwait 1\nshow Player"));
            // A second of sprint with LeftShift held carries the player 8.2 units further, from z
            // 3.93 to 12.13, more than the 3.93 a walking second gives.
            Assert.Contains("Player  pos (0, 1, 12.13)", game.Do("hold LeftShift\nwait 1\nrelease LeftShift\naxis Vertical 0\nshow Player"));
            // The jump lifts y from its resting 1 to 1.58 within 0.2 seconds.
            Assert.Contains("Player  pos (0, 1.58, 12.2)", game.Do("key Space\nwait 0.2\nshow Player"));
            // Sensitivity 0.5 times the rifle's multiplier 2, one degree a frame; Mouse Y up looks down when inverted.
            var look = game.Do("wait 1\naxis Mouse X 1\naxis Mouse Y 1\nwait 0.5\naxis Mouse X 0\naxis Mouse Y 0\nshow Player");
            Assert.Contains("Player  pos (0, 1, 12.2)  rot (0, 29, 0)", look);
            Assert.Contains("Head  pos (0, 1.7, 12.2)  rot (29, 0, 0)", look);
        }

        [Fact]
        public void ZoomSlowsTheViewSwaysItAndAShotKicksIt()
        {
            using var game = Hunt("{\"Rifle_ammo\": 5}");
            // A shot kicks the view up: the Head's x rotation reads 357, that is 3 degrees up
            // wrapped into 0 to 360.
            Assert.Contains("Head  pos (0, 1.7, 0)  rot (357, 0, 0)", game.Do("key Mouse0\nwait 0.1\nshow Head"));
            // The 1.5-second wait lets the shot's bolt finish before zooming with Mouse1 and
            // turning for half a second.
            game.Do("wait 1.5\nkey Mouse1\nwait 0.5\naxis Mouse X 1\nwait 0.5\naxis Mouse X 0");
            var zoomed = game.Do("show Player");
            // Any small yaw of one digit before the point passes, since the sway adds to the turn.
            Assert.Matches(@"Player  pos \(0, 1, 0\)  rot \(0, \d\.\d+, 0\)", zoomed); // 0.25 a frame (not 2), and the sway
            // With no input, a second of sway alone changes what show prints.
            Assert.NotEqual(zoomed, game.Do("wait 1\nshow Player"));
        }

        [Fact]
        public void RifleShootsBoltsReloadsWhenEmptyAndKeepsItsRounds()
        {
            // Two rounds in a magazine of five and 12 spare.
            using var game = Hunt("{\"Rifle_ammo\": 2}");
            Assert.Contains("AmmoText  text \"2 / 12\"", game.Do("show AmmoText"));
            var shot = game.Do("key Mouse0\nwait 1.5\nshow");
            Assert.Contains("sound rifle_shot volume 1", shot);
            Assert.Contains("sound rifle_bolt volume 1", shot);
            Assert.Contains("MuzzleFlash(Clone)", shot);
            Assert.Contains("Shell(Clone)", shot);
            Assert.Contains("AmmoText  text \"1 / 12\"", shot);
            // Five bullet icons, one full after the shot.
            Assert.Equal(1, Count(shot, "image bullet_full"));
            Assert.Equal(4, Count(shot, "image bullet_empty"));
            // The last round is fired without a bolt, and the empty magazine reloads at once: five
            // taken from the 12 spares leaves 5 / 7.
            var last = game.Do("key Mouse0\nwait 0.5\nshow Rifle\nshow AmmoText");
            Assert.DoesNotContain("rifle_bolt", last);
            Assert.Contains("sound rifle_reload", last);
            Assert.Contains("anim reload", last);
            Assert.Contains("\"5 / 7\"", last);
            Assert.Contains("anim idle", game.Do("wait 2\nshow Rifle"));
            // Firing once more leaves four rounds, and quit writes that count to the prefs file
            // that the restart reads.
            game.Do("key Mouse0\nwait 1.5\nquit");
            Assert.Contains("\"Rifle_ammo\": 4", game.Prefs);
            using var again = game.Restart("Forest");
            Assert.Contains("AmmoText  text \"4 / 12\"", again.Do("show AmmoText"));
        }

        [Fact]
        public void ReloadFillsTheMagazineAndHarmlessMistakesChangeNothing()
        {
            using var game = Hunt("{\"Rifle_ammo\": 5}");
            // R with a full magazine does nothing: no sound, still idle, the count unchanged.
            var full = game.Do("key R\nwait 0.5\nshow Rifle\nshow AmmoText");
            Assert.DoesNotContain("sound", full);
            Assert.Contains("anim idle", full);
            Assert.Contains("\"5 / 12\"", full);
            // After one shot, R loads a single spare back, giving 5 / 11; Mouse1 pressed during
            // the reload leaves the field of view at 60.
            var reload = game.Do("key Mouse0\nwait 1.5\nkey R\nkey Mouse1\nwait 0.5\nshow Head\nshow AmmoText");
            Assert.Contains("sound rifle_reload", reload);
            Assert.Contains("anim reload", reload);
            Assert.Contains("\"5 / 11\"", reload);
            Assert.Contains("FPSCamera  pos (0, 1.7, 0)  camera fov 60", reload); // no zoom while reloading

            // Gun 1 puts the carbine in hand; with no rounds a shot plays no sound and writes no
            // shot stat to prefs.
            using var empty = Hunt("{\"Gun\": 1}");
            var shot = empty.Do("key Mouse0\nwait 1\nshow AmmoText");
            Assert.DoesNotContain("sound", shot);
            Assert.Contains("\"0 / 0\"", shot);
            Assert.DoesNotContain("shot", empty.Prefs);
        }

        [Fact]
        public void CarbineReloadsRoundByRoundFromTheChestsRounds()
        {
            using var game = Hunt("{\"Gun\": 1}");
            // Taking the chest's first cell and pressing R starts the carbine's reload, which then
            // runs through reload_one twice, reload_bolt and back to idle over the following
            // waits.
            var take = game.Do("key I\nclick ChestCell1\nkey R\nshow");
            Assert.Contains("AmmoText  text \"6 / 8\"", take);
            Assert.Contains("sound carbine_reload", take);
            Assert.Contains("anim reload", take);
            Assert.Contains("anim reload_one", game.Do("wait 1\nshow Carbine"));
            Assert.Contains("anim reload_one", game.Do("wait 2\nshow Carbine"));
            Assert.Contains("anim reload_bolt", game.Do("wait 0.5\nshow Carbine"));
            Assert.Contains("anim idle", game.Do("wait 0.5\nshow Carbine"));
            Assert.Contains("sound carbine_shot", game.Do("key Mouse0\nwait 0.1"));
            for (int i = 0; i < 9; i++) game.Do(i == 5 ? "wait 5\nkey Mouse0" : "wait 0.5\nkey Mouse0"); // five, a reload of six, four
            // Two rounds in the magazine and two spare after the nine rounds of the loop.
            Assert.Contains("\"2 / 2\"", game.Do("wait 0.5\nshow AmmoText"));
            Assert.Contains("anim reload_bolt", game.Do("key R\nwait 1.7\nshow Carbine")); // the two spares loaded one by one, not three
        }

        [Fact]
        public void AMissLeavesAHitEffectAndClearsAccuracy()
        {
            using var game = Hunt("{\"Rifle_ammo\": 5}");
            // The first shot straight ahead hits something at z 39.5 and records one hit and an
            // accuracy of 1.0.
            Assert.Contains("BloodFX(Clone)  pos (0, 1.7, 39.5)", game.Do("key Mouse0\nwait 1.5\nshow"));
            Assert.Contains("\"accuracy\": 1.0", game.Prefs);
            Assert.Contains("\"onhit\": 1", game.Prefs);
            // Looking a little down before the second shot makes it miss, leaving a hit effect and
            // updating the miss, shot and accuracy stats.
            Assert.Contains("HitFX(Clone)", game.Do("axis Mouse Y -1\nwait 0.3\naxis Mouse Y 0\nkey Mouse0\nwait 0.5\nshow"));
            Assert.Contains("\"accuracy\": 0.0", game.Prefs);
            Assert.Contains("\"miss\": 1", game.Prefs);
            Assert.Contains("\"shotall\": 2.0", game.Prefs);
        }

        [Fact]
        public void ArmsGoUpWithATargetInAutoshotRange()
        {
            using var game = Hunt("{\"Rifle_ammo\": 5}");
            // Unzoomed, nothing stands within autoshot range at the start.
            Assert.DoesNotContain("AutoShot", game.Do("show HUD"));
            Assert.Contains("AutoShot", game.Do("key Mouse1\nshow HUD"));   // zoomed range 150
            Assert.DoesNotContain("AutoShot", game.Do("key Mouse1\nshow HUD"));
            Assert.Contains("AutoShot", game.Do("axis Vertical 1\nwait 2.7\naxis Vertical 0\nshow HUD")); // within 30
            Assert.DoesNotContain("AutoShot", game.Do("axis Mouse Y 1\nwait 0.2\naxis Mouse Y 0\nwait 0.1\nshow HUD")); // up at the empty sky
        }

        [Fact]
        public void TheChosenGunIsInHandAndWeaponCellsSwitchIt()
        {
            using var game = Hunt("{\"Gun\": 1}");
            // Show prints children on their own lines indented by four spaces; removing the
            // carriage returns lets the multiline text match on any newline style.
            Assert.Contains("WeaponCell1  image none\n    Count  text \"\"\n    Icon  image Carbine_icon", game.Do("key I\nshow InventoryPanel").Replace("\r", ""));
            Assert.Contains("Carbine", game.Do("show Guns"));

            using var rifle = Hunt();
            Assert.Contains("Rifle", rifle.Do("show Guns"));
            // ChestCell3 holds the carbine: taking it puts the carbine in hand in place of the
            // rifle.
            var pick = rifle.Do("key I\nclick ChestCell3\nshow Guns");
            Assert.Contains("Carbine", pick);
            Assert.DoesNotContain("Rifle", pick);
            // Alpha1 and Alpha2 pick the guns in weapon cells 1 and 2.
            Assert.Contains("Rifle", rifle.Do("key Alpha1\nshow Guns"));
            Assert.Contains("Carbine", rifle.Do("key Alpha2\nshow Guns"));
            // Emptying the second weapon cell while the carbine is in hand leaves no gun, no
            // bullet icons and an empty ammo text.
            var emptied = rifle.Do("call WeaponCell2 Cell.set_ItemSlot\nshow Guns\nshow Ammo");
            Assert.DoesNotContain("Carbine", emptied);
            Assert.DoesNotContain("BulletIcon", emptied);
            Assert.Contains("AmmoText  text \"\"", emptied);
        }

        [Fact]
        public void ZoomButtonSliderAndReloadButtonFollowTheGun()
        {
            using var game = Hunt("{\"Rifle_ammo\": 5}");
            // The rifle's HUD shows the zoom button off and levels up to Zoom3, and no reload
            // image while the magazine is full.
            var hud = game.Do("show HUD");
            Assert.Contains("ZoomIcon  image zoom_off", hud);
            Assert.Contains("Zoom3", hud);
            Assert.DoesNotContain("Reload  image", hud);
            Assert.Contains("ZoomIcon  image zoom_on", game.Do("key Mouse1\nshow ZoomButton"));
            // Zoom2 gives a field of view of 15 and Zoom3 one of 8, each after a second to settle.
            Assert.Contains("FPSCamera  pos (0, 1.7, 0)  camera fov 15", game.Do("click Zoom2\nwait 1\nshow FPSCamera"));
            Assert.Contains("camera fov 8", game.Do("click Zoom3\nwait 1\nshow FPSCamera"));
            // One shot leaves the magazine short, and the reload button appears.
            Assert.Contains("Reload  image", game.Do("key Mouse0\nwait 0.1\nshow ReloadButton"));
            // The carbine offers only Zoom1 and no zoom icon.
            var carbine = game.Do("key I\nclick ChestCell3\nshow HUD");
            Assert.DoesNotContain("ZoomIcon", carbine);
            Assert.Contains("Zoom1", carbine);
            Assert.DoesNotContain("Zoom2", carbine);
            Assert.DoesNotContain("Reload  image", carbine); // not full, but not set for the carbine
        }

        [Fact]
        public void ChestItemsStackIntoTheInventoryWithTooltips()
        {
            using var game = Hunt("{\"Rifle_ammo\": 5}");
            Assert.DoesNotContain("InventoryPanel", game.Do("show HUD"));
            Assert.Contains("cursor free", game.Do("key I\nshow InventoryPanel"));
            // The pointer-enter handler is called directly to raise the tooltip, which shows the
            // item's name and description.
            var tip = game.Do("call ChestCell2 CellChest.OnPointerEnter\nshow Tooltip");
            Assert.Contains("TooltipText  text \"RifleRounds\\nRounds for the rifle\"", tip);
            // Moving two chest items into the inventory stacks them into four cells and closes the
            // tooltip; the spare rounds shown rise from 12 to 24.
            var moved = game.Do("click ChestCell2\nclick ChestCell1\nshow InventoryPanel");
            Assert.Contains("Cell1  image none\n    Count  text \"15\"", moved.Replace("\r", ""));
            Assert.Contains("Cell2  image none\n    Count  text \"9\"", moved.Replace("\r", ""));
            Assert.Contains("Cell3  image none\n    Count  text \"10\"", moved.Replace("\r", ""));
            Assert.Contains("Cell4  image none\n    Count  text \"4\"", moved.Replace("\r", ""));
            Assert.DoesNotContain("ChestCell1", moved);
            Assert.DoesNotContain("ChestCell2", moved);
            Assert.DoesNotContain("Tooltip", moved);
            Assert.Contains("AmmoText  text \"5 / 24\"", game.Do("show AmmoText"));
            // Closing the inventory locks the cursor again.
            Assert.Contains("cursor locked", game.Do("key I\nshow HUD"));
        }

        [Fact]
        public void SlowMotionBulletCameraFliesToTheTargetAndReturns()
        {
            using var game = Hunt("{\"Rifle_ammo\": 5, \"IsSlowMotion\": 1}");
            // With slow motion on, a shot swaps the first-person camera for a bullet camera and
            // bullet model and slows time.
            var flight = game.Do("key Mouse0\nwait 0.3\nshow");
            Assert.Matches(@"timeScale 0\.\d+ ", flight); // slowed, by either of the flight's two camera moves
            Assert.Contains("BulletCamera", flight);
            Assert.Contains("BulletModel", flight);
            Assert.DoesNotContain("FPSCamera", flight);
            // After 13 seconds the flight is over: normal time, and the first-person and weapon
            // cameras are back.
            var after = game.Do("wait 13\nshow");
            Assert.Contains("timeScale 1 ", after);
            Assert.DoesNotContain("BulletCamera", after);
            Assert.Contains("FPSCamera", after);
            Assert.Contains("WeaponCamera", after);

            // Without the IsSlowMotion key a shot starts no bullet camera.
            using var normal = Hunt("{\"Rifle_ammo\": 5}");
            Assert.DoesNotContain("BulletCamera", normal.Do("key Mouse0\nwait 0.3\nshow"));
        }

        [Fact]
        public void FlashlightTogglesAndFlickers()
        {
            using var game = Hunt();
            // Intensity 1 while the light is off.
            Assert.Contains("light 1 (off)", game.Do("show Flashlight"));
            var on = game.Do("key F\nshow Flashlight");
            var later = game.Do("wait 0.5\nshow Flashlight");
            // Once on, the intensity reads between 0.6 and 1.4-something; half a second later it
            // has flickered to another value.
            Assert.Matches(@"light (0\.[6-9]|1\.[0-4])\d*\r?\n", on);
            Assert.DoesNotContain("(off)", later);
            Assert.NotEqual(on, later);
            Assert.Contains("(off)", game.Do("key F\nshow Flashlight"));
        }

        [Fact]
        public void EscapePausesAndResumes()
        {
            using var game = Hunt();
            Assert.Contains("timeScale 1 cursor locked", game.Do("show GameMenu"));
            // While paused, a second of walking input leaves the player at the origin and the
            // cursor free.
            var paused = game.Do("key Escape\naxis Vertical 1\nwait 1\nshow");
            Assert.Contains("timeScale 0 cursor free", paused);
            Assert.Contains("PausePanel", paused);
            Assert.Contains("Player  pos (0, 1, 0)", paused);
            // The Vertical axis set before the pause is still 1, so half a second after resuming
            // the player has walked to z 2.07.
            var resumed = game.Do("key Escape\nwait 0.5\nshow");
            Assert.Contains("timeScale 1 cursor locked", resumed);
            Assert.DoesNotContain("PausePanel", resumed);
            Assert.Contains("Player  pos (0, 1, 2.07)", resumed);
        }

        [Fact]
        public void PauseSettingsReachTheRifleAndThePlayersLook()
        {
            using var game = Hunt("{\"Rifle_ammo\": 5, \"IsSlowMotion\": 0}");
            game.Do("key I\nclick ChestCell3\nkey I\nkey Alpha1"); // the carbine, woken last, taken and put back: the rifle is the one in hand
            // Turns slow motion on (prefs had it off), sets sensitivity 3 and inverts the mouse
            // from the pause menu.
            game.Do("key Escape\nclick SlowMotion\nset Sensitivity 3\nclick InvertMouse\nkey Escape");
            var look = game.Do("axis Mouse X 1\naxis Mouse Y 1\nwait 0.1\naxis Mouse X 0\naxis Mouse Y 0\nshow Player");
            Assert.Contains("Player  pos (0, 1, 0)  rot (0, 30, 0)", look); // 3 x the rifle's 2 a frame
            Assert.Contains("Head  pos (0, 1.7, 0)  rot (30, 0, 0)", look); // inverted: up looks down
            // Turns the view back before firing; the bullet camera then shows that the slow-motion
            // setting reached the rifle.
            game.Do("axis Mouse Y -1\nwait 0.1\naxis Mouse Y 0\naxis Mouse X -1\nwait 0.1\naxis Mouse X 0");
            Assert.Contains("BulletCamera", game.Do("key Mouse0\nwait 0.3\nshow"));
        }

        /// <summary>
        /// Occurrences are the pieces after splitting, minus one: splitting "a-b-" on "-" gives
        /// three pieces, so 2.
        /// </summary>
        static int Count(string text, string part) => text.Split(part).Length - 1;
    }
}
