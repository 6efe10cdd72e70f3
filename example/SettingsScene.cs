/*
 * Builds the menu's settings screen in code under the template's settings panel. MenuSettings
 * finds the tagged main camera and gives the graphics widget that camera, a post-processing
 * behaviour added to it and a newly created profile. It then adds the sound and music panel, the
 * sound bar and switch buttons, one key-binding row per action, and the menu's music player.
 * GraphicSettingsWidget makes each dropdown, caption, toggle and slider through small local
 * helpers and stores them in the GraphicSettings fields it returns.
 */
using System;
using System.Linq;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.PostProcessing;
using UnityEngine.UI;
using static Example.Build;

namespace Example
{
    // The menu's settings: graphics, the sound and music panel, the sound bar, key bindings, and the menu's music.
    public static partial class Scenes
    {
        static partial void MenuSettings(UITemplateMenu menu)
        {
            var setting = menu.templateWidgets.setting.transform;
            // MainMenu creates and tags the main camera before it calls MenuSettings; if that
            // order changes, this lookup finds nothing and the next lines fail on null.
            var cameraObject = GameObject.FindWithTag("MainCamera");
            var profile = ScriptableObject.CreateInstance<PostProcessingProfile>();
            profile.name = "MenuProfile";
            GraphicSettingsWidget(setting, cameraObject.GetComponent<Camera>(), cameraObject.Add<PostProcessingBehaviour>(), profile);

            // The NGUI sound and music panel; its icons are the mute buttons.
            var panel = UI("SoundPanel", setting).Add<GameSettingPanel>();
            // Each slider's onChange calls the panel's volume setter, and both buttons of a pair
            // share one click handler.
            panel.Sound = UI("SoundSlider", panel.transform).Add<UISlider>(s => s.onChange.AddListener(panel.SetSoundVolume));
            panel.SoundEnable = Btn("SoundOn", panel.transform, panel.SoundButtonClick).gameObject;
            panel.SoundDisable = Btn("SoundOff", panel.transform, panel.SoundButtonClick).gameObject;
            panel.Music = UI("MusicSlider", panel.transform).Add<UISlider>(s => s.onChange.AddListener(panel.SetMusicVolume));
            panel.MusicEnable = Btn("MusicOn", panel.transform, panel.MusicButtonClick).gameObject;
            panel.MusicDisable = Btn("MusicOff", panel.transform, panel.MusicButtonClick).gameObject;

            // The menu's sound bar and the template's sound switch buttons.
            UI("SoundBar", setting).Add<BHSoundValueBar>(b => b.bar = b.gameObject.Add<Slider>());
            // These two buttons hang under the menu, not the settings panel, and call the menu's
            // own handlers.
            Btn("SoundEnabledButton", menu.transform, menu.OnSoundEnabledButton_Click);
            Btn("SoundDisabledButton", menu.transform, menu.OnSoundDisabledButton_Click);

            // A binding widget for each action: the row's image and the key's text.
            var keys = UI("KeyBindings", setting).transform;
            // Both sprites are loaded once and shared by every row; idle is also each row's
            // starting image.
            Sprite idle = Sprite("key_idle"), active = Sprite("key_active");
            // Rows follow the enum's declared order; of its thirteen values Null is skipped,
            // giving twelve rows such as UseBinding holding UseKey.
            foreach (KeyType type in Enum.GetValues(typeof(KeyType)))
            {
                if (type == KeyType.Null) continue;
                var row = Img(type + "Binding", keys, idle);
                var binding = Label(type + "Key", row.transform).gameObject.Add<RFKeyboardSettings>();
                Set(binding, "m_KeyType", type);
                Set(binding, "Img", row);
                Set(binding, "ActiveSprite", active);
                Set(binding, "InactiveSprite", idle);
            }
            Btn("DefaultKeysButton", keys).gameObject.Add<SetDefaultKeysBtn>();

            Obj("MusicPlayer").Add<MusicPlayer>(m => m.tracks = new[] { Clip("menu_theme_1", 8f), Clip("menu_theme_2", 8f) });
        }

        // The graphics settings widget, as its prefab holds it; the hunt's settings panel uses it too.
        internal static GraphicSettings GraphicSettingsWidget(Transform parent, Camera camera, PostProcessingBehaviour behaviour, PostProcessingProfile profile)
        {
            // Every helper below parents onto this object's transform, so all controls become its
            // children.
            var g = UI("GraphicSettings", parent).Add<GraphicSettings>();
            var t = g.transform;
            // Options are appended in the given order, so an option's index is its position:
            // AntiAliasing index 2 is 4x.
            Dropdown Drop(string name, params string[] options)
            {
                var d = UI(name, t).Add<Dropdown>();
                d.AddOptions(options.ToList());
                return d;
            }
            // The caption is a localized label named after its dropdown, e.g. FullScreenLabel with
            // key screen_mode, and its object is returned.
            GameObject Caption(Dropdown d, string key) => Label(d.name + "Label", d.transform, key).gameObject.Add<LocalizeUIText>().gameObject;
            // The button takes the click, but the field gets its child image named with On, e.g.
            // SlowMotionOn.
            GameObject Toggle(string name, UnityAction click) => Img(name + "On", Btn(name, t, click).transform).gameObject;
            // The slider's new value is dropped, so the change action is called with no argument
            // on each move.
            Slider Bar(string name, float min, float max, UnityAction change) => UI(name, t).Add<Slider>(s =>
            {
                s.minValue = min; s.maxValue = max;
                s.onValueChanged.AddListener(v => change());
            });

            g.fullScreenDrop = Drop("FullScreen", "Fullscreen", "Windowed");
            g.fullScreenText = Caption(g.fullScreenDrop, "screen_mode");
            // The resolution dropdown starts with no options.
            g.resolutionDrop = Drop("Resolution");
            g.qualityDrop = Drop("Quality", Enum.GetNames(typeof(GraphicSettings.QualityState)));
            g.qualityText = Caption(g.qualityDrop, "quality");
            g.texturesQualityDrop = Drop("TextureQuality", "Full", "Half", "Quarter", "Eighth");
            g.antiAliasingDropdown = Drop("AntiAliasing", "Off", "2x", "4x", "8x");
            g.antiAliasingText = Caption(g.antiAliasingDropdown, "anti_aliasing");
            g.vSyncCountDropdown = Drop("VSync", "Off", "Every frame", "Every second frame");
            g.vSyncCountText = Caption(g.vSyncCountDropdown, "vsync");
            // wholeNumbers is set after creation, limiting view distance to the integers 1 to 10;
            // the sensitivity bar below stays continuous from 0.1 to 5.
            g.viewDistance = Bar("ViewDistance", 1, 10, g.ChangeViewDistance);
            g.viewDistance.wholeNumbers = true;
            g.mainCam = camera;
            g.mainCamGO = camera.gameObject;
            g.shadowsDropdown = Drop("Shadows", "Off", "Hard", "All");
            g.shadowsText = Caption(g.shadowsDropdown, "shadows");
            g.shadowsResolutionDropdown = Drop("ShadowsResolution", "Low", "Medium", "High", "Very high");
            g.shadowsResolutionText = Caption(g.shadowsResolutionDropdown, "shadow_resolution");
            g.slowMotionImage = Toggle("SlowMotion", g.SlowMotion);
            g.postProImage = Toggle("PostProcessing", g.PostProcessingEffects);
            g.post = profile;
            g.postBehaviour = behaviour;
            g.ambientOcclusionImage = Toggle("AmbientOcclusion", g.AmbientOcclusion);
            g.depthOfFieldImage = Toggle("DepthOfField", g.DepthOfField);
            g.motionBlurImage = Toggle("MotionBlur", g.MotionBlur);
            g.sensivitySlider = Bar("Sensitivity", 0.1f, 5f, g.ChangeSensivity);
            g.inverseImage = Toggle("InvertMouse", g.InversingMouse);
            return g;
        }
    }
}
