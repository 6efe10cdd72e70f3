using System.Linq;
using UnityEngine;
using UnityEngine.AI;
using UnityEngine.Audio;
using UnityEngine.Events;
using UnityEngine.UI;
using static Example.Build;

namespace Example
{
    public static partial class Scenes
    {
        // The Loading scene: the loading-info screen, its turning indicators, and the loader that Enter hands on.
        static partial void LoadingScreen()
        {
            var canvas = UI("Canvas");
            canvas.Add<CustomInfoLevelLoader>();
            var info = UI("LoadingInfo", canvas.transform).Add<BHLoadingInfoControl>();
            info.nextButtonText = Label("NextButtonText", info.transform);
            Label("LoadingLabel", info.transform, "Loading").gameObject.Add<NULoadingLabel>();
            Img("Rotator", info.transform).gameObject.Add<NURotator>(r => { r.SpeedVector = new Vector3(0, 0, -90); r.speedFillUp = 0.5f; r.speedFillDown = 0.5f; });
            UI("Indicator", info.transform).Add<LoadingIndicator>(i => i.speed = 90);
        }

        // The hunt's world: the death and the level's pause and loss panels, the sound, the weather, the car and the small parts.
        static partial void HuntWorld()
        {
            var player = GameObject.Find("Player");
            var hud = GameObject.Find("HUD").transform;
            RenderSettings.fog = true;

            // Death: the player's scripts turned off, the HUD groups hidden, the view's death and the loss.
            var health = Img("Health", hud);
            player.GetComponent<BHDamage>().healthBar = Img("HealthBar", health.transform);
            Obj("DeathControll").Add<BHDeathControll>(d =>
            {
                d.player = player;
                d.fpsCamera = GameObject.Find("FPSCamera");
                d.scripts = new MonoBehaviour[] { player.GetComponent<FPSController>(), player.GetComponent<FPSInputController>(), player.GetComponent<GunHanddle>() }
                    .Concat(player.GetComponentsInChildren<WeaponController>(true)).ToArray();
                d.EnableInterface = new[] { health.gameObject, GameObject.Find("Ammo"), GameObject.Find("ZoomButton"), GameObject.Find("ZoomSlider"), GameObject.Find("ReloadButton") }
                    .Select(g => g.Add<CanvasGroup>()).ToArray();
            });
            CameraAnimationFor(player.transform);
            // BHGameLogics (scoring) is the animals' part; it is built here only when that part is absent.
            if (!Object.FindObjectOfType<BHGameLogics>()) Obj("GameLogics").Add<BHGameLogics>(g => g.rewards = new BHGameLogics.Reward[0]);

            // The level's pause and loss panels; the pause window slides in each time the panel opens.
            var gameMenu = GameObject.Find("GameMenu").GetComponent<NGameMenu>();
            var ui = UI("LevelUI").Add<BHTemplateUI>(u => u.ammoBackGround = GameObject.Find("Ammo"));
            ui.PausePanel = UI("PausePanel", ui.transform).Inactive();
            var window = UI("PauseWindow", ui.PausePanel.transform).Add<BHTweener>();
            ui.PausePanel.Add<RewardUtility>(r => { r.onEnable = new UnityEvent(); r.onEnable.AddListener(() => window.PlayTween(new Vector3(0, 300, 0), Vector3.zero, 20)); });
            Label("PauseTitle", window.transform, "Pause");
            Btn("ResumeButton", window.transform, gameMenu.OnResumeButton_Click);
            LevelButtons(ui, window.transform);
            var settings = UI("SoundPanel", window.transform).Add<GameSettingPanel>();
            settings.Sound = UI("SoundSlider", settings.transform).Add<UISlider>(s => s.onChange.AddListener(settings.SetSoundVolume));
            settings.SoundEnable = Img("SoundOn", settings.transform).gameObject;
            settings.SoundDisable = Img("SoundOff", settings.transform).gameObject;
            settings.Music = UI("MusicSlider", settings.transform).Add<UISlider>(s => s.onChange.AddListener(settings.SetMusicVolume));
            settings.MusicEnable = Img("MusicOn", settings.transform).gameObject;
            settings.MusicDisable = Img("MusicOff", settings.transform).gameObject;
            // The level's graphics settings reach the rifle, the player and the player's camera.
            var fpsCamera = GameObject.Find("FPSCamera");
            GraphicSettingsWidget(window.transform, fpsCamera.GetComponent<Camera>(), fpsCamera.Add<UnityEngine.PostProcessing.PostProcessingBehaviour>(),
                new UnityEngine.PostProcessing.PostProcessingProfile { name = "HuntProfile" });
            ui.LossPanel = UI("LossPanel", ui.transform).Inactive();
            Label("LossTitle", ui.LossPanel.transform, "You died");
            LevelButtons(ui, ui.LossPanel.transform);

            // Sound: the mixer VolumeControll drives with the music bed and the wind it fades, the forest's own sounds, and the level's theme.
            var sound = Obj("Sound").Add<VolumeControll>(v => v.Mixer = new AudioMixer { name = "HuntMixer" });
            sound.musicSource = Looping("Music", sound.transform, Clip("forest_music", 60));
            sound.ambientSource = Looping("Ambience", sound.transform, Clip("forest_wind", 20));
            Obj("Birds", null, new Vector3(-10, 4, 20)).Add<AudioSource>(s => { s.playOnAwake = false; s.volume = 0.6f; }).gameObject.Add<CustomAudioSource>(c =>
            {
                c.AutoPlay = c.CustomLoop = true;
                c.LoopInterval = 5;
                c.LoopSounds = new[] { Clip("birds_1", 3), Clip("birds_2", 3), Clip("woodpecker", 2) };
            });
            Obj("Stream", null, new Vector3(15, 0, 30)).Add<AudioSource>(s => { s.playOnAwake = false; s.volume = 0.8f; s.clip = Clip("stream", 60); }).gameObject
                .Add<CustomAudioSource>(c => { c.AutoPlay = true; c.DelayedStart = 2; });
            Obj("MusicPlayer").Add<MusicPlayer>(m => m.tracks = new AudioClip[0]);
            Obj("Theme").Add<CustomMusicSource>(m => m.Clip = Clip("hunt_theme", 90));

            // Weather: the snow area moves with the player's walk.
            var weather = Obj("Weather", null, player.transform.position).Add<BHweather>(w =>
            {
                w.mainCamera = GameObject.Find("FPSCamera").GetComponent<Camera>();
                w.normalFogIntensity = 0.01f;
                w.blizzardFogIntensity = 0.05f;
                w.blizzardPart = Obj("Blizzard", w.transform, new Vector3(0, 5, 0));
            });
            Set(weather.gameObject.Add<SimpleMovement>(), "speed", 4);

            // The car; its door opens while the player stands at it.
            var car = Obj("Car", null, new Vector3(8, 0, 0)).Add<Animator>(a => a.runtimeAnimatorController = Controller(Anim("closed", 1, true), Anim("open", 1), Anim("close", 1)));
            Obj("DoorTrigger", car.transform, new Vector3(-2, 1, 0)).Add<BoxCollider>(b => { b.isTrigger = true; b.size = new Vector3(2, 2, 3); }).gameObject.Add<BHDoorTrigger>(t =>
            {
                t.collisionTagObj = "Player";
                (t.openDoor = new UnityEvent()).AddListener(() => car.Play("open"));
                (t.closeDoor = new UnityEvent()).AddListener(() => car.Play("close"));
            });
            Dog(car.transform, hud);

            // Small parts: the turning clouds, the frame counter, the OS X label, and the guns' effects removed after their time (hit chips drifting apart).
            var clouds = Obj("Clouds", null, new Vector3(0, 200, 0)).Add<RotationTransform>();
            Set(clouds, "rotationVector", Vector3.up);
            Set(clouds, "speed", 0.05f);
            UI("FpsCounter", hud).Add<SimpleFpsCounter>();
            Obj("OSXHandler").Add<OSXHandler>();
            foreach (var gun in player.GetComponentsInChildren<WeaponController>(true))
            {
                gun.effect.particleSystem.Add<Cleanup>(c => c.TimeBeforeCleanup = 2);
                gun.effect.shell?.Add<Cleanup>(c => c.TimeBeforeCleanup = 5);
                var hit = gun.effect.ParticleHit;
                hit.Add<Cleanup>(c => c.TimeBeforeCleanup = 3);
                hit.Add<BHFraction>(f => f.fraction = new[] { Obj("Chip1", hit.transform).transform, Obj("Chip2", hit.transform).transform, Obj("Chip3", hit.transform).transform });
            }
        }

        // The dog: it follows the player's DogPoint a step behind, searches under its marker, holds animals at bay and
        // goes back to the car; the HUD's dog button shows whether it searches.
        static void Dog(Transform car, Transform hud)
        {
            var go = Obj("Dog", null, new Vector3(1, 0, -3));
            var agent = go.Add<NavMeshAgent>(a => a.speed = 5);
            var anim = go.Add<Animator>(a => a.runtimeAnimatorController = Controller(Anim("Normal", 1, true), Anim("Search", 0.5f, true), Anim("Attack", 1, true)));
            go.Add<bl_Hud>(h => { h.HudInfo.m_Icon = Texture("dog_marker"); h.HudInfo.m_Hide = true; });
            var dog = go.Add<BHDogControll>(d =>
            {
                d.agent = agent;
                d.anim = anim;
                d.offset = new Vector3(0, 0, -1);
                d.normalSpeed = 5;
                d.searchSpeed = 7;
                d.waitDistance = 1;
                d.attackDistance = 0.36f;
                d.carTransform = car;
            });
            Img("DogButton", hud).gameObject.Add<BHDogInterfaceControll>(i =>
            {
                i.DC = dog;
                i.dogImage = i.GetComponent<Image>();
                i.ActiveButton = Sprite("dog_active");
                i.InactiveButton = Sprite("dog_inactive");
            });
        }

        static void LevelButtons(BHTemplateUI ui, Transform parent)
        {
            Btn("RestartButton", parent, ui.OnRestartButton_Click);
            Btn("MenuButton", parent, ui.OnMenuButton_Click);
            Btn("ExitButton", parent, ui.OnExitButton_Click);
        }

        static AudioSource Looping(string name, Transform parent, AudioClip clip) =>
            Obj(name, parent).Add<AudioSource>(s => { s.clip = clip; s.loop = true; s.volume = 0.5f; });

        // The view's animation: the backpack walk and the death. Its object sits under the player's head and
        // stays in the scene when the dead player is hidden.
        static CameraAnimation CameraAnimationFor(Transform player)
        {
            var go = Obj("CameraAnimation", player.Find("Head"));
            var animator = go.Add<Animator>(a => a.runtimeAnimatorController = Controller(Anim("camera_idle", 1, true), Anim("backpack", 2), Anim("death", 1)));
            var source = go.Add<AudioSource>(s => s.playOnAwake = false);
            return go.Add<CameraAnimation>(c =>
            {
                c.animator = animator;
                c.animation = new CameraAnimation.Animation { backpack = "backpack", death = "death" };
                c.source = source;
                c.clip = Clip("backpack_zip", 1);
                c.delay = 0.5f;
                c.speedMove = 6;
                c.player = player;
            });
        }
    }
}
