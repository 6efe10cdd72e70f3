using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using static Example.Build;

namespace Example
{
    // The scenes as their Unity scenes hold them, built in code.
    public static partial class Scenes
    {
        public static void Register()
        {
            Engine.RegisterScene("MainMenu", MainMenu);
            Engine.RegisterScene("Loading", Loading);
            // Every level's map is the hunt scene.
            foreach (var level in LevelList) Engine.RegisterScene(level.map, Hunt);
        }

        // The levels, one for each stop of the menu's location carousel: the animal and how many of it win the level.
        static readonly (string name, string map, string animal, int size)[] LevelList =
        {
            ("Deer hunt", "Forest", "Deer", 2), ("Wolf hunt", "Taiga", "Wolf", 1), ("Boar hunt", "Oakwood", "Boar", 1),
            ("Fox hunt", "Meadow", "Fox", 1), ("Bear hunt", "Mountains", "Bear", 1), ("Lynx hunt", "Highlands", "Lynx", 1),
        };

        // The level catalogue; each level's map names a hunt scene.
        static Levels LevelCatalogue()
        {
            return Obj("Levels").Add<Levels>(l => l.level = LevelList.Select(x => new Levels.Level { Name = x.name, map = x.map, TimeLevel = 300,
                infoAnimals = new Levels.InfoAnimals { Name = x.animal, size = x.size, icon = Sprite(x.animal.ToLower() + "_icon"),
                    ChooseIcon = Sprite(x.animal.ToLower() + "_choose") }, additionalAnimals = new Levels.AdditionalAnimals() }).ToArray());
        }

        // The achievements, as the menu and the hunt both hold them (the first instance lives on across scenes),
        // with the prize the menu's list pays for each.
        static readonly (string key, string title, string description, float count, int prize)[] AchievementList =
        {
            ("shotall", "Shooter", "Fire 100 shots", 100, 100), ("accuracy", "Sniper", "Hit 5 shots in a row", 5, 200),
            ("danger", "Cold blood", "Kill 3 animals while no predator is on you", 3, 150), ("Boar", "Boar hunter", "Kill a boar", 1, 100),
        };

        static void Achievements() => Obj("Achievements").Add<AchivementsControll>(a => a.achivements = AchievementList.Select(x =>
            new AchivementsControll.Achivements { key = x.key, title = x.title, description = x.description, count = x.count }).ToArray());

        static void MainMenu()
        {
            LevelCatalogue();
            Achievements();
            Obj("Main Camera", null, new Vector3(0, 1, -10)).Add<Camera>().gameObject.tag = "MainCamera";
            Obj("EventSystem").Add<UnityEngine.EventSystems.EventSystem>();
            var canvas = UI("Canvas");
            var coins = UI("CoinLabel", canvas.transform);
            var coinText = Label("Coins", coins.transform, "0");
            var tween = coinText.gameObject.Add<TweenScale>(t => { t.from = Vector3.one * 1.3f; t.to = Vector3.one; t.duration = 0.3f; });
            coins.Add<BHCoinLabel>(c => { c.moneyLabel = new[] { coinText }; c.scale = tween; });

            // The menu template's buttons and panels; every panel is open, so each job can be reached.
            var menu = UI("Menu", canvas.transform).Add<UITemplateMenu>();
            GameObject Panel(string name) => UI(name, canvas.transform);
            menu.templateWidgets = new TemplateWidgets { logo = Panel("Logo"), setting = Panel("SettingsPanel"), level = Panel("LevelPanel"),
                mission = Panel("MissionPanel"), weapon = Panel("WeaponPanel"), inApp = Panel("InAppPanel") };
            menu.templateButtons = new TemplateButtons { playButton = Btn("PlayButton", menu.transform, menu.OnPlayButton_Click).gameObject,
                settingButton = Btn("SettingButton", menu.transform, menu.OnSettingButton_Click).gameObject,
                backButton = Btn("BackButton", menu.transform, menu.OnBackButton_Click).gameObject,
                inAppButton = Btn("InAppButton", menu.transform).gameObject };
            MenuJobs(menu);
            MenuSettings(menu);
        }

        static void Loading() => LoadingScreen();

        static void Hunt()
        {
            LevelCatalogue();
            Achievements();
            HuntPlayer();
            HuntAnimals();
            HuntWorld();
        }

        // Each issue's part of the scenes lives in a file of its own.
        static partial void MenuJobs(UITemplateMenu menu);     // MenuScene.cs: store, weapons, locations, missions, trophies, bonus, achievements
        static partial void MenuSettings(UITemplateMenu menu); // SettingsScene.cs: graphics, sound, key bindings, music
        static partial void LoadingScreen();                // HuntWorldScene.cs
        static partial void HuntPlayer();                   // HuntPlayerScene.cs: player, rifles, HUD, inventory, pause
        static partial void HuntAnimals();                  // HuntAnimalsScene.cs: animals, scoring, danger, backpack
        static partial void HuntWorld();                    // HuntWorldScene.cs: dog, death, level UI, audio, weather, small parts
    }
}
