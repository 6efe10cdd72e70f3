/*
 * Drives a scripted game through newline-separated text commands (set, click, key, wait, scene,
 * show) and checks substrings of what show prints and of the saved preferences JSON. Each test
 * builds a Game, sometimes seeded with prefs JSON, and sends commands through Do. Restart gives a
 * second object answering Do in the same way, which must read back what the first one stored, so
 * saved settings are checked across starts. The tests cover graphics presets, sound and music
 * sliders with their mute buttons, key binding, and menu music playback.
 */
using Xunit;

namespace Tests
{
    public class SettingsTests
    {
        [Fact]
        public void GraphicsPresetManualChangeAndSavedValues()
        {
            using var game = new Game();
            var shown = game.Do("set Quality 5\nshow");
            // Quality 5 is a preset: it sets the camera far plane to 500 and lists all three post
            // effects, including blur.
            Assert.Contains("camera fov 60 far 500  post MenuProfile ao dof blur", shown);
            Assert.Contains("Shadows  value 2 \"All\"", shown);
            // The view distance switches to Custom too, keeping the preset's vsync (shown since the start).
            shown = game.Do("set ViewDistance 6\nshow GraphicSettings");
            Assert.Contains("Quality  value 6 \"Custom\"", shown);
            Assert.Contains("VSync  value 1 \"Every frame\"", shown);
            // A manual change switches to Custom and the dropdown keeps the value chosen.
            shown = game.Do("set Shadows 1\nshow GraphicSettings");
            Assert.Contains("Quality  value 6 \"Custom\"", shown);
            Assert.Contains("Shadows  value 1 \"Hard\"", shown);
            // Clicking MotionBlur drops blur from the post list. The trailing newline in the next
            // assertion ends the list right after dof, so any blur left on the line would fail it.
            // ViewDistance 8 shows as far 800.
            shown = game.Do("click MotionBlur\nset ViewDistance 8\nset Resolution 0\nset Sensitivity 3\nclick InvertMouse\nshow");
            Assert.Contains("far 800  post MenuProfile ao dof\n", shown);
            // Every value set by hand above, and Quality staying Custom, must come back unchanged
            // on the next start. AntiAliasing and VSync are never set by hand here.
            using var again = game.Restart();
            shown = again.Do("show");
            Assert.Contains("far 800  post MenuProfile ao dof\n", shown);
            Assert.Contains("Quality  value 6 \"Custom\"", shown);
            Assert.Contains("Shadows  value 1 \"Hard\"", shown);
            Assert.Contains("AntiAliasing  value 3 \"8x\"", shown);
            Assert.Contains("VSync  value 1 \"Every frame\"", shown);
            Assert.Contains("Resolution  value 0 \"1280 x 720 60Hz\"", shown);
            Assert.Contains("Sensitivity  value 3", shown);
            Assert.Contains("InvertMouseOn", shown);
            Assert.Contains("QualityLabel  text \"Quality\"", shown);
            // Post-processing off takes the profile off the camera.
            Assert.Contains("far 800  post none", again.Do("click PostProcessing\nshow"));
        }

        [Fact]
        public void SoundPanelSlidersSwitchChannelsAndMuteButtonsRestore()
        {
            // The menu's sound bar, which hears the sound switched on, starts at the same volume.
            using var game = new Game(prefs: "{\"SoundVolume\": 0.6}");
            // Setting MusicSlider to 0 also flips its toggle to MusicOff and stores MusicEnabled
            // 0.
            var shown = game.Do("set SoundSlider 0.6\nset MusicSlider 0\nshow SoundPanel");
            Assert.Contains("SoundSlider  value 0.6\n  SoundOn", shown);
            Assert.Contains("MusicSlider  value 0\n  MusicOff", shown);
            Assert.Contains("\"MusicEnabled\": 0", game.Prefs);
            // The mute button restores the slider's value, which switches the channel back on.
            Assert.Contains("MusicSlider  value 1\n  MusicOn", game.Do("click MusicOff\nshow SoundPanel"));
            Assert.Contains("\"MusicEnabled\": 1", game.Prefs);
            // Clicking SoundOn mutes sound: its slider goes to 0 and shows SoundOff, while music
            // keeps 0.5.
            shown = game.Do("set MusicSlider 0.5\nclick SoundOn\nshow SoundPanel");
            Assert.Contains("SoundSlider  value 0\n  SoundOff", shown);
            Assert.Contains("MusicSlider  value 0.5\n  MusicOn", shown);
            // SoundOff brings back 0.6, the value the slider held before muting.
            Assert.Contains("SoundSlider  value 0.6\n  SoundOn", game.Do("click SoundOff\nshow SoundPanel"));
            using var again = game.Restart();
            shown = again.Do("show SoundPanel");
            Assert.Contains("SoundSlider  value 0.6\n  SoundOn", shown);
            Assert.Contains("MusicSlider  value 0.5\n  MusicOn", shown);
        }

        [Fact]
        public void SoundBarSwitchesSoundThroughTheMenuAndRemembersTheVolume()
        {
            using var game = new Game();
            // SoundEnabledButton switches sound off and drops the bar to 0. SoundDisabledButton
            // then restores the 0.7 set before.
            Assert.Contains("SoundBar  value 0\n", game.Do("set SoundBar 0.7\nclick SoundEnabledButton\nshow SoundBar"));
            Assert.Contains("SoundBar  value 0.7", game.Do("click SoundDisabledButton\nshow SoundBar"));
            // Only the bar reaching 0 writes SoundEnabled 0. Any value above 0, such as 0.4,
            // writes 1.
            game.Do("set SoundBar 0");
            Assert.Contains("\"SoundEnabled\": 0", game.Prefs);
            game.Do("set SoundBar 0.4");
            Assert.Contains("\"SoundEnabled\": 1", game.Prefs);
            using var again = game.Restart();
            Assert.Contains("SoundBar  value 0.4", again.Do("show SoundBar"));
            // Once the menu is gone its bar no longer restores the volume the hunt's panel switches on at.
            again.Do("scene Forest\nkey Escape\nset SoundSlider 0\nset SoundSlider 0.5");
            // The panel's last value, 0.5, is saved as SoundVolume.
            Assert.Contains("\"SoundVolume\": 0.5", again.Prefs);
        }

        [Fact]
        public void KeyBindingTakesTheNextKeyAndIsReadAtTheNextStart()
        {
            using var game = new Game();
            // While a key is awaited, the binding shows the key_active image and empty text. The
            // next key pressed binds and returns it to key_idle.
            Assert.Contains("UseBinding  image key_active\n  UseKey  text \"\"", game.Do("click UseKey\nshow UseBinding"));
            Assert.Contains("UseBinding  image key_idle\n  UseKey  text \"K\"", game.Do("key K\nshow UseBinding"));
            // A key bound to another action leaves that one None.
            var shown = game.Do("click JumpKey\nkey K\nshow KeyBindings");
            Assert.Contains("UseKey  text \"None\"", shown);
            Assert.Contains("JumpKey  text \"K\"", shown);
            using var again = game.Restart();
            shown = again.Do("show KeyBindings");
            Assert.Contains("UseKey  text \"None\"", shown);
            Assert.Contains("JumpKey  text \"K\"", shown);
            // The defaults are checked only after another restart, where Use is E and Jump is
            // Space again.
            again.Do("click DefaultKeysButton");
            using var third = again.Restart();
            shown = third.Do("show KeyBindings");
            Assert.Contains("UseKey  text \"E\"", shown);
            Assert.Contains("JumpKey  text \"Space\"", shown);
        }

        [Fact]
        public void EscapeWhileBindingGivesUpAndTheBindingCanBeChosenAgain()
        {
            using var game = new Game();
            // Escape ends the wait and leaves R bound. The T pressed afterwards binds nothing.
            Assert.Contains("ReloadBinding  image key_idle\n  ReloadKey  text \"R\"", game.Do("click ReloadKey\nkey Escape\nkey T\nshow ReloadBinding"));
            // A cancelled binding writes nothing under the keyboard settings key.
            Assert.DoesNotContain("KeyboardSettingsPrefsKey", game.Prefs);
            Assert.Contains("ReloadKey  text \"Y\"", game.Do("click ReloadKey\nkey Y\nshow ReloadBinding"));
        }

        [Fact]
        public void MenuMusicFadesHandsOnAndFollowsTheMusicSetting()
        {
            using var game = new Game(prefs: "{\"MusicVolume\": 0.5}");
            // The first menu theme starts at the stored music volume of 0.5, and the slider then
            // changes it while it plays.
            Assert.Contains("sound menu_theme_1 volume 0.5", game.StartOutput);
            Assert.Contains("playing menu_theme_1 volume 0.5", game.Do("wait 2\nshow MusicPlayer"));
            Assert.Contains("playing menu_theme_1 volume 0.8", game.Do("set MusicSlider 0.8\nshow MusicPlayer"));
            // Music off pauses it (silent), on resumes it at the music volume.
            Assert.Contains("playing menu_theme_1 volume 0\n", game.Do("set MusicSlider 0\nwait 1\nshow MusicPlayer"));
            Assert.Contains("playing menu_theme_1 volume 0.3", game.Do("set MusicSlider 0.3\nshow MusicPlayer"));
            // After five more seconds the player has moved on to menu_theme_2 at the current
            // volume of 0.3, and the first theme is gone from the output.
            var shown = game.Do("wait 5\nshow MusicPlayer");
            Assert.Contains("sound menu_theme_2 volume 0.3", shown);
            Assert.DoesNotContain("menu_theme_1", shown);
        }

        [Fact]
        public void MusicSwitchedOffWhileFadingInStaysSilent()
        {
            using var game = new Game();
            // Music is switched off right at the start. Two seconds later the player still reports
            // volume 0, so the fade does not raise it again.
            Assert.Contains("playing menu_theme_1 volume 0\n", game.Do("set MusicSlider 0\nwait 2\nshow MusicPlayer"));
        }
    }
}
