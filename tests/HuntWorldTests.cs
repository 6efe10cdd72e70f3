/*
 * Drives whole hunt levels through the Game console. Each test starts a Game, either in the forest
 * level through Hunt or in the menu, and sends scripts of clicks, keys, axis moves, waits and
 * calls through Do. It then checks the text that show prints for each object. Prefs passed as JSON
 * set the saved values a level starts with, such as ammo or volumes. Within a test every script
 * runs on the same running game, so each one starts where the last left off, and each Game is
 * disposed by using when its test ends.
 */
using System.Collections.Generic;
using Xunit;

namespace Tests
{
    // The hunt's death and loss, the level's buttons, its sound, weather, car door and small parts, played from the console.
    public class HuntWorldTests
    {
        /// <summary>
        /// Starts straight in the Forest level rather than the menu, with the prefs JSON, or none,
        /// as the saved state.
        /// </summary>
        static Game Hunt(string prefs = null) => new Game("Forest", prefs);

        [Fact]
        public void PlayInTheMenuReachesTheChosenLocationsHuntThroughTheLoadingScreen()
        {
            using var game = new Game();
            // Dragging the Locations carousel left by 10 for half a second settles on the second
            // location once the mouse is released and 1.5 seconds pass, so Play then leads to
            // Taiga.
            game.Do("click Locations\nhold Mouse0\naxis Mouse X -10\nwait 0.5\naxis Mouse X 0\nrelease Mouse0\nwait 1.5");
            // The level is not entered yet: Play stops at the loading screen, whose label may
            // carry any number of dots, and only Return moves on.
            var loading = game.Do("click PlayButton\nwait 1\nshow");
            Assert.Contains("scene Loading", loading);
            Assert.Contains("NextButtonText  text \"Press Enter to start the game\"", loading);
            Assert.Matches("LoadingLabel  text \"Loading\\.*\"", loading);
            Assert.Contains("scene Taiga", game.Do("key Return\nshow Player"));
            game.Do("key Escape\nclick MenuButton\nwait 1");                  // the menu reached again from the hunt plays,
            // A drag five times as long carries the carousel past every stop, so it settles on the
            // last one.
            game.Do("click Locations\nhold Mouse0\naxis Mouse X -50\nwait 0.5\naxis Mouse X 0\nrelease Mouse0\nwait 1.5");
            Assert.Contains("scene Loading", game.Do("click PlayButton\nshow LoadingInfo"));
            Assert.Contains("scene Highlands", game.Do("key Return\nshow Player")); // and the last stop starts the last level

            using var map = new Game(prefs: "{\"map_forest\": \"unlock\"}");   // an owned map's play
            Assert.Contains("scene Loading", map.Do("click ForestMap\nshow LoadingInfo"));
            Assert.Contains("scene Forest", map.Do("key Return\nshow Player"));
        }

        [Fact]
        public void DeathTurnsThePlayerOffHidesTheHudAndEndsInTheLossPanel()
        {
            using var game = Hunt("{\"Rifle_ammo\": 5}");
            // The bar is a fill of health, so 40 damage leaves 0.6 of it; the 60 that follow bring
            // health to zero and kill the player.
            Assert.Contains("HealthBar  image none fill 0.6", game.Do("call Player BHDamage.TakeDamage 40\nshow Health"));
            // Mouse0 is pressed after death to show that the gun no longer fires once the player
            // is turned off.
            var death = game.Do("call Player BHDamage.TakeDamage 60\nkey Mouse0\nshow");
            Assert.DoesNotContain("rifle_shot", death); // the guns' controllers are off
            Assert.Contains("Ammo  alpha 0", death);
            Assert.Contains("Health  image none  alpha 0", death);
            Assert.Contains("CameraAnimation  pos (0, 1.7, 0)  anim death", death);
            // One second on, the first-person camera is gone and only the death camera is left,
            // but the loss panel has not come up yet.
            var hidden = game.Do("wait 1\nshow");
            Assert.DoesNotContain("FPSCamera", hidden);
            Assert.Contains("CameraAnimation  pos (0, 1.7, 0)  anim death", hidden);
            Assert.DoesNotContain("LossPanel", hidden);
            // The loss panel appears about three seconds after death; Escape is pressed then to
            // show that pausing is shut off, and the panel leaves time at normal speed and the
            // cursor free.
            var lost = game.Do("wait 2.1\nkey Escape\nshow");
            Assert.Contains("scene Forest timeScale 1 cursor free", lost);
            Assert.Contains("LossTitle  text \"You died\"", lost);
            Assert.DoesNotContain("PausePanel", lost);
            Assert.DoesNotContain("AmmoText", lost);
            Assert.Contains("Health  image none  alpha 0", lost);
        }

        [Fact]
        public void PausePanelTakesOverAndItsButtonsLeaveTheLevel()
        {
            using var game = Hunt();
            // Replace strips carriage returns so the "\n" in the expected text matches on any
            // platform; the pause panel has to be the first child under LevelUI.
            Assert.Contains("LevelUI\n  PausePanel", game.Do("key Escape\nshow LevelUI").Replace("\r", ""));
            Assert.DoesNotContain("PausePanel", game.Do("show GameMenu"));
            // The menu button on the pause panel loads the main menu with time at normal speed
            // again, even though pausing had stopped it.
            Assert.Contains("scene MainMenu timeScale 1 cursor free", game.Do("click MenuButton\nshow Menu"));

            using var exit = Hunt();
            // A death followed by 3.1 seconds is enough for the loss panel and its exit button to
            // be up.
            exit.Do("call Player BHDamage.TakeDamage 100\nwait 3.1\nclick ExitButton");
            var clouds = exit.Do("show Clouds");
            // The clouds turn every frame, as the rotation in the small-parts test shows, so
            // identical output one second apart means the game has stopped updating.
            Assert.Equal(clouds, exit.Do("wait 1\nshow Clouds")); // no frame runs after the exit
        }

        [Fact]
        public void RestartWhilePausedLoadsTheLevelAgainThroughTheLoadingScreen()
        {
            using var game = Hunt();
            // Restart is pressed while the game is paused, yet the loading screen runs at time
            // scale 1, so the pause does not carry over.
            var loading = game.Do("key Escape\nclick RestartButton\nshow");
            Assert.Contains("scene Loading timeScale 1", loading);
            Assert.Contains("Press Enter to start the game", loading);
            var level = game.Do("wait 1\nkey Return\nshow");
            Assert.Contains("scene Forest timeScale 1 cursor locked", level);
            Assert.Contains("FPSCamera", level);
            Assert.DoesNotContain("PausePanel", level);
            // A second death in the reloaded level has to end in its own loss panel and print
            // nothing to the log.
            var lost = game.Do("call Player BHDamage.TakeDamage 100\nwait 3.1\nshow");
            Assert.DoesNotContain("log:", lost); // the first level's death camera is gone with it
            Assert.Contains("LossPanel", lost);
        }

        [Fact]
        public void SoundFollowsPauseSettingsTimeScaleAndTheEnd()
        {
            using var game = Hunt();
            // StartOutput holds what the level printed while it loaded: the forest music at half
            // volume and the hunt theme.
            Assert.Contains("sound forest_music volume 0.5", game.StartOutput);
            Assert.Contains("sound hunt_theme", game.StartOutput);
            // Three seconds in, pause brings every mixer value and pitch down to 0 and every
            // player down to volume 0, while the stream's source keeps its place at (15, 0, 30).
            var paused = game.Do("wait 3\nkey Escape\nwait 2\nshow");
            Assert.Contains("Theme  pos (0, 0, 0)  playing hunt_theme volume 0\n", paused.Replace("\r", ""));
            Assert.Contains("Music  pos (0, 0, 0)  playing forest_music volume 0\n", paused.Replace("\r", ""));
            Assert.Contains("Stream  pos (15, 0, 30)\n", paused.Replace("\r", ""));
            Assert.Contains("mixer SoundValue 0 WeaponValue 0 MusicValue 0 PitchSound 0 PitchWeapon 0 PitchForest 0", paused);
            // Sliders set to 0.5 show as -20 in the sound and weapon groups while the game is
            // still paused.
            Assert.Contains("mixer SoundValue -20 WeaponValue -20 MusicValue -", game.Do("set SoundSlider 0.5\nset MusicSlider 0.5\nshow Sound"));
            var resumed = game.Do("click ResumeButton\nwait 2\nshow");
            Assert.Matches("sound (birds_1|birds_2|woodpecker) volume 0.3", resumed); // the loop waiting at the pause goes on
            Assert.Contains("sound stream volume 0.4", resumed);
            // After resuming, the theme plays again at half volume and every pitch returns to 1,
            // which shows that the pause's zeros are undone.
            Assert.Contains("Theme  pos (0, 0, 0)  playing hunt_theme volume 0.5", resumed);
            Assert.Contains("MusicValue -20 PitchSound 1 PitchWeapon 1 PitchForest 1", resumed);
            // Five seconds after death the theme and the stream have stopped, and pitch stays at
            // 0.
            var end = game.Do("call Player BHDamage.TakeDamage 100\nwait 5\nshow");
            Assert.DoesNotContain("Theme", end);
            Assert.DoesNotContain("playing stream", end);
            Assert.Contains("PitchSound 0", end);

            // The level starts at the saved volumes: sounds at their own volume times the sound's, the theme fading in to the music's.
            using var half = Hunt("{\"SoundVolume\": 0.5, \"MusicVolume\": 0.5}");
            // Each ambient sound has 0.6 as its own volume here, which at half sound volume gives
            // the 0.3 seen; the stream likewise gives 0.4.
            Assert.Matches("sound (birds_1|birds_2|woodpecker) volume 0.3", half.StartOutput);
            var started = half.Do("wait 2.1\nshow");
            Assert.Contains("sound stream volume 0.4", started);
            Assert.Contains("Theme  pos (0, 0, 0)  playing hunt_theme volume 0.5\n", started.Replace("\r", ""));

            using var slow = Hunt("{\"Rifle_ammo\": 5, \"IsSlowMotion\": 1}");
            // The regex captures the slowed time scale after a shot and uses the backreference \1
            // to require the weapon and forest pitch to equal it, so the pitch follows the slow
            // motion.
            Assert.Matches(@"timeScale (0\.\d+) .*\n(.*\n)*Sound .* PitchWeapon \1 PitchForest \1", slow.Do("key Mouse0\nwait 0.3\nshow").Replace("\r", ""));
        }

        [Fact]
        public void WeatherDrawsEitherOutcomeAndTheDoorFollowsThePlayer()
        {
            using var game = Hunt();
            var seen = new HashSet<string>();
            // Reloading the scene draws the weather again. The loop stops as soon as both outcomes
            // have been seen and allows eight draws; a blizzard must always bring the denser fog,
            // 0.05 against 0.01.
            for (int i = 0; i < 8 && seen.Count < 2; i++)
            {
                var weather = game.Do("scene Forest\nshow Weather");
                bool blizzard = weather.Contains("Blizzard");
                Assert.Contains(blizzard ? "fog 0.05" : "fog 0.01", weather);
                seen.Add(blizzard ? "blizzard" : "normal");
            }
            Assert.Equal(2, seen.Count);
            // Walking right for 1.2 seconds brings the player near the car and its door opens;
            // walking back for one second closes it.
            Assert.Contains("Car  pos (8, 0, 0)  anim open", game.Do("axis Horizontal 1\nwait 1.2\naxis Horizontal 0\nshow Car"));
            Assert.Contains("Car  pos (8, 0, 0)  anim close", game.Do("axis Horizontal -1\nwait 1\naxis Horizontal 0\nshow Car"));
            // Once the main menu is loaded the output no longer carries any fog setting.
            Assert.DoesNotContain("fog", game.Do("scene MainMenu\nshow Coins"));
        }

        [Fact]
        public void SmallPartsTurnCountSlideDriftAndCleanUp()
        {
            using var game = Hunt("{\"Rifle_ammo\": 5}");
            var start = game.Do("show");
            // No handler for the OS X platform is present in the running scene.
            Assert.DoesNotContain("OS X", start);
            Assert.DoesNotContain("OSXHandler", start);
            // The view is tilted down before firing so that the shot hits the ground and leaves
            // chips and a hit effect.
            var shot = game.Do("axis Mouse Y -1\nwait 0.3\naxis Mouse Y 0\nkey Mouse0\nwait 0.5\nshow");
            Assert.Contains("gui \"FPS: 60 (60-60)\"", shot);
            Assert.Matches(@"Clouds  pos \(0, 200, 0\)  rot \(0, 2\.\d+, 0\)", shot);
            Assert.Contains("MuzzleFlash(Clone)", shot);
            // The first chip's full line, position included, is kept so that a later output can
            // show the chip has moved.
            var chip = System.Text.RegularExpressions.Regex.Match(shot, "Chip1 .*").Value;
            Assert.Contains("HitFX(Clone)", shot);
            // After 1.6 seconds the muzzle flash is gone but the chips remain; the hit effect
            // lasts until about 1.2 seconds more have passed.
            var later = game.Do("wait 1.6\nshow");
            Assert.DoesNotContain("MuzzleFlash(Clone)", later);
            Assert.Contains("Chip1", later);
            Assert.DoesNotContain(chip, later); // the chips drift apart
            Assert.DoesNotContain("HitFX(Clone)", game.Do("wait 1.2\nshow"));
            // Walking forward for one second moves the weather object to z = 4, so it keeps pace
            // with the player.
            Assert.Contains("Weather  pos (0, 1, 4)", game.Do("axis Vertical 1\nwait 1\naxis Vertical 0\nshow Weather"));
            Assert.Contains("PauseWindow  pos (0, 260, 0)", game.Do("key Escape\nshow PauseWindow"));
            // Half a second after the pause opens, the window no longer shows its starting
            // position of y = 260; closing and opening the pause again puts it back there.
            Assert.DoesNotContain("PauseWindow  pos", game.Do("wait 0.5\nshow PauseWindow"));
            Assert.Contains("PauseWindow  pos (0, 260, 0)", game.Do("key Escape\nkey Escape\nshow PauseWindow"));
        }
    }
}
