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
        }

        // The level catalogue; each level's map names a hunt scene.
        static Levels LevelCatalogue()
        {
            return Obj("Levels").Add<Levels>(l => l.level = new[]
            {
                new Levels.Level { Name = "Deer hunt", map = "Forest", TimeLevel = 300,
                    infoAnimals = new Levels.InfoAnimals { Name = "Deer", size = 2, icon = Sprite("deer_icon"), ChooseIcon = Sprite("deer_choose") },
                    additionalAnimals = new Levels.AdditionalAnimals() },
                new Levels.Level { Name = "Wolf hunt", map = "Taiga", TimeLevel = 300,
                    infoAnimals = new Levels.InfoAnimals { Name = "Wolf", size = 1, icon = Sprite("wolf_icon"), ChooseIcon = Sprite("wolf_choose") },
                    additionalAnimals = new Levels.AdditionalAnimals() },
            });
        }

        static void MainMenu()
        {
            LevelCatalogue();
            var canvas = UI("Canvas");
            var coins = UI("CoinLabel", canvas.transform);
            var coinText = Label("Coins", coins.transform, "0");
            var tween = coinText.gameObject.Add<TweenScale>(t => { t.from = Vector3.one * 1.3f; t.to = Vector3.one; t.duration = 0.3f; });
            coins.Add<BHCoinLabel>(c => { c.moneyLabel = new[] { coinText }; c.scale = tween; });
        }
    }
}
