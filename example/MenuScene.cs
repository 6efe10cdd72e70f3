/*
 * Builds the main menu's working parts under the panels that UITemplateMenu.templateWidgets holds,
 * using the Build helpers to create objects and fill the fields of each component. MenuJobs runs
 * top to bottom: the sound player and level info first, then the store, which later sections rely
 * on for its PlayLevel handler, followed by the armory, weapon carousel, locations, missions,
 * in-app store, logo, trophy room, free bonus, achievements and banner root. The Guns table feeds
 * the store, the armory and the carousel through one index, so all three use the same "gun" +
 * index key string. Scroll builds every carousel, and callers read its result by position.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using static Example.Build;

namespace Example
{
    // The main menu's jobs: store, weapon panels and carousel, locations, missions, trophy room,
    // free bonus, achievements, in-app store, info panel, banner and the small visual parts.
    public static partial class Scenes
    {
        /// <summary>
        /// Row order is the weapon index j used everywhere below: row 2 becomes "Weapon2", "Gun2"
        /// and the key "gun2" with price 800, so reordering rows changes which key each gun uses.
        /// </summary>
        static readonly (string name, int price, float power, float accuracy, float capacity)[] Guns =
        {
            ("Hunting rifle", 0, 40, 50, 5), ("Carbine", 300, 55, 60, 6), ("Sniper rifle", 800, 80, 90, 4),
            ("Shotgun", 1200, 70, 40, 2), ("Crossbow", 2000, 60, 70, 1),
        };

        static partial void MenuJobs(UITemplateMenu menu)
        {
            var canvas = menu.transform.parent;
            var w = menu.templateWidgets;
            var coins = GameObject.Find("Coins").GetComponent<Text>();
            Obj("Sounds").Add<SoundPlayer>(p => p.clips = new[] { Clip("reload_sniper"), Clip("reload_rifle"), Clip("no"), Clip("click", 0.1f) });
            // Local shorthand for one mission: Mission(120, 300) gives parametersLevel money 120
            // and time 300.
            BHLevelInfo.Missions Mission(int money, int time) => new BHLevelInfo.Missions { parametersLevel = new BHLevelInfo.ParametersLevel { money = money, time = time } };
            // A single location, "Forest", with three missions whose money rises (120, 200, 400)
            // while their time falls (300, 240, 180).
            Obj("LevelInfo").Add<BHLevelInfo>(l => l.location = new[] { new BHLevelInfo.Location { name = "Forest",
                mission = new[] { Mission(120, 300), Mission(200, 240), Mission(400, 180) } } });
            // The in-app manager is added before the store because the store's hidden in-app
            // buttons bind its ShowNoConnect.
            var inApp = w.inApp.Add<BHInAppStoreManager>();

            // The store: weapons on the weapon panel, maps and level icons on the level panel.
            var store = Obj("Store").Add<BHStoreManager>();
            store.type = BHStoreManager.Type.Free;
            store.gameCurrency = new GameCurrency { moneyLabel = new[] { coins } };
            var shop = UI("Shop", w.weapon.transform);
            // Each gun becomes a shop button holding its lock, state and price children, all
            // suffixed with j; keyPlayerPrefs "gun" + j must stay equal to the armory's and the
            // carousel's keyPlefsGun.
            store.weapons = Guns.Select((g, j) =>
            {
                var b = Btn("Weapon" + j, shop.transform);
                return new BHStoreManager.Weapons { button = b.gameObject, unlock = UI("Lock" + j, b.transform), Active = UI("Active" + j, b.transform),
                    NoActive = UI("NoActive" + j, b.transform), Done = UI("Done" + j, b.transform),
                    price = Label("Price" + j, UI("PriceBadge" + j, b.transform).transform), keyPlayerPrefs = "gun" + j, priceGun = g.price };
            }).ToArray();
            var maps = UI("Maps", w.level.transform).transform;
            // Each map key is "map_" plus the lowercased name, so ("Taiga", 400) gives "map_taiga"
            // with price 400.
            store.map = new[] { ("Forest", 100), ("Taiga", 400) }.Select(m =>
            {
                var b = Btn(m.Item1 + "Map", maps);
                return new BHStoreManager.Map { button = b.gameObject, unlock = UI(m.Item1 + "Lock", b.transform),
                    price = Label(m.Item1 + "Price", UI(m.Item1 + "PriceBadge", b.transform).transform), keyPlayerPrefs = "map_" + m.Item1.ToLower(), priceMap = m.Item2 };
            }).ToArray();
            store.animal = new Animal();
            // Entry i of animalSprite, complete and infoLabel belongs to store.map[i], so this
            // count must not exceed the map count or store.map[i] throws; icons sit at x = 200 * i
            // - 100, that is -100 and 100.
            for (int i = 0; i < 2; i++)
            {
                var icon = Img("AnimalIcon" + i, maps);
                ((RectTransform)icon.transform).anchoredPosition = new Vector2(200 * i - 100, -150);
                icon.gameObject.Add<Button>();
                store.animal.animalSprite.Add(icon);
                store.animal.complete.Add(UI("Complete" + i, icon.transform));
                store.animal.infoLabel.Add(Label("MapInfo" + i, store.map[i].button.transform, "Open"));
            }
            store.animal.LevelSelectionSprite = UI("LevelSelection", maps).transform;
            // Both in-app buttons start inactive and, when shown, only show the no-connection
            // notice.
            store.InAppButtonMap = Btn("InAppMap", maps, inApp.ShowNoConnect).gameObject.Inactive();
            store.InAppButtonWeapons = Btn("InAppWeapon", w.weapon.transform, inApp.ShowNoConnect).gameObject.Inactive();
            // The menu's play button starts the level through the store, as the armory's start
            // button and the mission panel's next button do.
            menu.templateButtons.playButton.GetComponent<Button>().onClick.AddListener(store.PlayLevel);

            // The weapon panel's armory: models, stat bars and the buy and start buttons.
            var armory = UI("Armory", w.weapon.transform);
            var models = UI("Models", armory.transform).transform;
            // The armory repeats the Guns rows with their own buttons, model slots and labels; its
            // keys match the shop's so both refer to the same "gun" + j string.
            var panel = armory.Add<WeaponSelectionPanel>(p =>
            {
                p.weaponSelect = Guns.Select((g, j) =>
                {
                    var b = Btn("Gun" + j, armory.transform);
                    return new WeaponSelectionPanel.WeaponSelect { name = g.name, price = g.price, keyPlefsGun = "gun" + j, keyBuyGun = "unlock",
                        pawer = g.power, accuracy = g.accuracy, capacity = g.capacity, weapon = UI("Model" + j, models), chooser = UI("Chooser" + j, b.transform),
                        bought = UI("Bought" + j, b.transform), weaponButton = b, priceText = Label("GunPrice" + j, b.transform), nameText = Label("GunName" + j, b.transform) };
                }).ToArray();
                p.parameters = new WeaponSelectionPanel.Parameters { Ipawer = Img("PowerBar", armory.transform), Tpawer = Label("PowerValue", armory.transform),
                    Iaccuracy = Img("AccuracyBar", armory.transform), Taccuracy = Label("AccuracyValue", armory.transform),
                    Icapacity = Img("CapacityBar", armory.transform), Tcapacity = Label("CapacityValue", armory.transform) };
                // The three stat bars start empty, so the panel fills them from zero, paced by
                // speedUpdateParameter.
                foreach (var i in new[] { p.parameters.Ipawer, p.parameters.Iaccuracy, p.parameters.Icapacity }) i.fillAmount = 0f;
                p.buyButton = Btn("BuyGun", armory.transform).gameObject;
                p.startButton = Btn("StartGun", armory.transform, store.PlayLevel).gameObject;
                p.priceLabel = Label("GunPriceLabel", armory.transform);
                p.name = Label("GunTitle", armory.transform);
                p.speedUpdateParameter = 0.05f;
            });

            // The weapon carousel, opened from the weapon panel in place of the shop and the armory.
            var carousel = UI("Carousel", w.weapon.transform);
            // Opening the carousel hides the shop and armory, and closing it shows them again; the
            // two buttons below are the only callers.
            void Carousel(bool open) { carousel.SetActive(open); shop.SetActive(!open); armory.SetActive(!open); }
            Btn("CarouselButton", w.weapon.transform, () => Carousel(true));
            Btn("CloseCarousel", carousel.transform, () => Carousel(false));
            // Five slots with content starting at x = 1000; the result holds the content at [0]
            // and the slots at [1] to [5].
            var slots = Scroll(carousel, "WeaponContent", "Slot", 5, 1000);
            carousel.Add<BHScrollWeaponControll>(s => { s.Content = (RectTransform)slots[0]; s.panel_1 = slots[1]; s.panel_2 = slots[2]; s.panel_3 = slots[3]; s.panel_4 = slots[4]; s.panel_5 = slots[5]; });
            carousel.Add<BHWeaponSelectionPanel>(p =>
            {
                p.weaponSelect = Guns.Select((g, j) => new BHWeaponSelectionPanel.WeaponSelect { name = g.name, price = g.price, keyPlefsGun = "gun" + j,
                    keyBuyGun = "unlock", pawer = g.power, accuracy = g.accuracy, capacity = g.capacity }).ToArray();
                p.buyButton = Btn("CarouselBuy", carousel.transform).gameObject;
                p.startButton = new[] { Btn("CarouselStart", carousel.transform, store.PlayLevel).gameObject };
                p.startButtonEnergy = new[] { Btn("CarouselEnergyStart", carousel.transform).gameObject };
                p.priceLabel = Label("CarouselPrice", carousel.transform);
            });
            // Hidden only after its components are configured, so the weapon panel first shows the
            // shop and armory.
            carousel.Inactive();

            // Locations: the carousel the hunt is started from, a stop for each level, and the map strip with its arrows.
            var locations = UI("Locations", w.level.transform);
            // The stop count comes from LevelList.Length, yet six stops are read below, so
            // LevelList needs at least six entries or the indexing throws.
            var stops = Scroll(locations, "LocationContent", "Location", LevelList.Length, 1400);
            locations.Add<BHScrollControll>(s => { s.Content = (RectTransform)stops[0]; s.panel_1 = stops[1]; s.panel_2 = stops[2]; s.panel_3 = stops[3];
                s.panel_4 = stops[4]; s.panel_5 = stops[5]; s.panel_6 = stops[6]; });
            // NMenu reaches the locations carousel through the component added just above.
            menu.gameObject.Add<NMenu>(n => n.locations = locations.GetComponent<BHScrollControll>());
            var chooser = UI("ChooseLocation", w.level.transform);
            // One map with two strip positions (0 and -800 on x) and two dots at x = -20 and 20
            // below the strip.
            chooser.Add<ChooseLocation>(c =>
            {
                c.mapCount = 1;
                c.scrollSpeed = 0.25f;
                c.Left = Btn("LeftButton", chooser.transform);
                c.Right = Btn("RightButton", chooser.transform);
                c.panel = UI("MapStrip", chooser.transform).transform;
                c.dot = UI("Dot", chooser.transform).transform;
                c.position = new[] { Vector3.zero, new Vector3(-800, 0, 0) };
                c.dots = new[] { Obj("Dot0", chooser.transform, new Vector3(-20, -100, 0)).transform, Obj("Dot1", chooser.transform, new Vector3(20, -100, 0)).transform };
            });
            Img("Preview", w.level.transform).gameObject.Add<MissingImageColor>(m => m.color = new Color(0.2f, 0.2f, 0.2f));

            // Missions of the Forest location, and the info panel their info buttons open.
            var infoBox = UI("InfoBox", w.mission.transform);
            // The info box starts fully transparent through its canvas group and is also
            // deactivated below; both back buttons sit inside it.
            var infoPanel = UI("InfoPanel", w.mission.transform).Add<BHInfoPanel>(p =>
            {
                p.infoPanel = infoBox.Add<CanvasGroup>(g => g.alpha = 0f);
                p.cap = Img("InfoCap", infoBox.transform);
                p.capTitle = Label("InfoTitle", infoBox.transform, "Mission");
                p.hintText = Label("Hint", infoBox.transform, "Hunt down the animals before time runs out");
                p.backButton = new[] { Btn("InfoBack", infoBox.transform), Btn("InfoClose", infoBox.transform) };
            });
            infoBox.Inactive();
            // The Taiga panel stays empty; only the Forest panel gets missions.
            var forest = UI("ForestMissions", w.mission.transform);
            var taiga = UI("TaigaMissions", w.mission.transform);
            forest.Add<BHMissionPanelControll>(p =>
            {
                // Tuples are (stars, starsPrice): mission 0 has 3 stars at price 0, mission 1 has
                // 1 at 3, mission 2 has 0 at 6; star objects are named "Star" + i + k, so i = 1, k
                // = 2 gives "Star12".
                p.mission = new[] { (3, 0), (1, 3), (0, 6) }.Select((m, i) =>
                {
                    var b = Btn("Mission" + i, forest.transform);
                    return new BHMissionPanelControll.Mission { missionNumber = i, playerPref = "mission" + i, stars = m.Item1, starsPrice = m.Item2, button = b.gameObject,
                        lockPanel = UI("MissionLock" + i, b.transform).Inactive(), starPriceLabel = Label("StarPrice" + i, b.transform),
                        starsImage = Enumerable.Range(0, 3).Select(k => UI("Star" + i + k, b.transform).Inactive()).ToArray(),
                        money = Label("MissionMoney" + i, b.transform), time = Label("MissionTime" + i, b.transform),
                        infoButton = Btn("MissionInfo" + i, b.transform, infoPanel.ShowInfoPanel).gameObject };
                }).ToArray();
                p.nextButton = Btn("NextButton", forest.transform, store.PlayLevel).gameObject;
            });
            // The selection panel finds each mission panel by name, and both panels are listed as
            // the full set.
            w.mission.Add<BHMissionSelectionPanel>(s =>
            {
                s.missionPanel = new[] { new BHMissionSelectionPanel.MissionPanel { name = "Forest", panel = forest },
                    new BHMissionSelectionPanel.MissionPanel { name = "Taiga", panel = taiga } };
                s.allMissionsPanel = new[] { forest, taiga };
            });

            // The in-app store: every paid button only shows the no-connection notice.
            inApp.consumablesElements = new[] { "0.99", "2.99" }.Select((p, i) => new BHInAppStoreManager.consumables {
                consumablesButtons = Btn("CoinPack" + i, w.inApp.transform, inApp.ShowNoConnect).gameObject, price = Label("PackPrice" + i, w.inApp.transform, "$" + p) }).ToArray();
            // The two coin packs built above show "$0.99" and "$2.99"; like restore, their buttons
            // only show the notice.
            inApp.restoreButton = Btn("Restore", w.inApp.transform, inApp.ShowNoConnect).gameObject;
            inApp.NoConnect = Label("NoConnect", w.inApp.transform, "No connection").gameObject.Inactive();
            // The offer button opens the special offer panel, which starts hidden and closes
            // through its own close button.
            inApp.specialOfferButton = Btn("OfferButton", w.inApp.transform, inApp.OpenPanel).gameObject;
            inApp.specialOfferPanel = UI("SpecialOffer", w.inApp.transform);
            inApp.specialOfferPrice = Label("OfferPrice", inApp.specialOfferPanel.transform, "$4.99");
            Btn("OfferBuy", inApp.specialOfferPanel.transform, inApp.ShowNoConnect);
            Btn("OfferClose", inApp.specialOfferPanel.transform, inApp.ClosePanel);
            inApp.specialOfferPanel.Inactive();

            // The logo's animated trick and its sprite-shaped image.
            Img("LogoImage", w.logo.transform, Sprite("logo", 400, 100)).gameObject.Add<AspectRatioFitter>().gameObject.Add<AspectRatioHelper>();
            // Three sprites, trick_1 to trick_3, cycled with a 0.5 timer.
            Img("Trick", w.logo.transform).gameObject.Add<AnimateTrick>(a => { a.texture = Enumerable.Range(1, 3).Select(i => Sprite("trick_" + i)).ToList(); a.timer = 0.5f; });

            // The trophy room: three heads on a six-stop carousel, each with an info button, and the accuracy.
            var room = UI("TrophyRoom", canvas);
            // Six head slots are built, but only the first three, one per animal, get content.
            var heads = Scroll(room, "HeadContent", "HeadSlot", 6, 1000);
            room.Add<BHScrollHeadControll>(s => { s.Content = (RectTransform)heads[0]; s.panel_1 = heads[1]; s.panel_2 = heads[2]; s.panel_3 = heads[3];
                s.panel_4 = heads[4]; s.panel_5 = heads[5]; s.panel_6 = heads[6]; });
            room.Add<BHStatictics>(s => s.animals = new[] { "Deer", "Wolf", "Bear" }.Select((a, i) =>
            {
                // The slot is i + 1 because heads[0] is the carousel's content, not a slot.
                var slot = heads[i + 1];
                // The info box is 300 by 200; the head's info button drives its rect and canvas
                // group.
                var box = UI("HeadInfoBox" + i, slot);
                box.GetComponent<RectTransform>().sizeDelta = new Vector2(300, 200);
                Btn("HeadInfo" + i, slot).gameObject.Add<HeadInfo>(h => { h.infoTransform = box.GetComponent<RectTransform>(); h.infoCanvasGroup = box.Add<CanvasGroup>(); });
                return new BHStatictics.Animals { name = a, discription = a + " trophy", animal = UI(a + "Head", slot), unlock = UI("Unknown" + i, slot),
                    nameText = Label("TrophyName" + i, slot), discriptionText = Label("TrophyText" + i, box.transform) };
            }).ToArray());
            // The accuracy component writes into the Text of its own label.
            Label("Accuracy", room.transform).gameObject.Add<accuracy>(a => a.text = a.GetComponent<Text>());

            // The free bonus: its prize button on the menu and the panel that tells it is due.
            var bonus = UI("FreeBonus", canvas);
            var prize = Btn("BonusButton", bonus.transform);
            // The glow's canvas group is handed to Alpha, which drives the glow's transparency.
            UI("Glow", prize.transform).Add<CanvasGroup>().gameObject.Add<Alpha>(a => a.canvasGroup = a.GetComponent<CanvasGroup>());
            var bonusPanel = UI("BonusPanel", bonus.transform);
            // The bonus waits 60 and gives 50; the prize, info and close buttons are wired after
            // the component exists.
            bonus.Add<FreeBonus>(f => { f.bonusPanel = bonusPanel; f.prizeButton = prize; f.ButtonTimerText = Label("BonusButtonText", prize.transform);
                f.TimerText = Label("BonusTimer", bonusPanel.transform); f.waitingTime = 60; f.value = 50; });
            prize.onClick.AddListener(bonus.GetComponent<FreeBonus>().GetPrize);
            Btn("BonusInfo", bonus.transform, bonus.GetComponent<FreeBonus>().OpenPanel);
            Btn("BonusClose", bonusPanel.transform, bonus.GetComponent<FreeBonus>().ClosePanel);

            // The achievements list: one entry for each achievement, with its prize.
            var list = UI("AchievementList", canvas);
            // Each achievement row is unpacked with its index i, which suffixes every object name
            // in its entry.
            foreach (var (key, count, value, i) in AchievementList.Select((x, i) => (x.key, x.count, x.prize, i)))
            {
                var entry = UI("Achievement" + i, list.transform);
                var getPrize = Btn("Prize" + i, entry.transform);
                UI("PrizeIcon" + i, getPrize.transform);
                Label("PrizeValue" + i, UI("PrizeLabel" + i, getPrize.transform).transform);
                var bar = UI("AchievementBar" + i, entry.transform);
                // The bar holding the progress image is passed as DesableObject, and completed
                // entries use green as DoneColor.
                entry.Add<AchivementsUnlock>(a => { a.key = key; a.count = count; a.value = value; a.getPrize = getPrize; a.DesableObject = bar;
                    a.ProgressBar = Img("ProgressBar" + i, bar.transform); a.Progress = Label("Progress" + i, entry.transform); a.DoneColor = Color.green; });
                getPrize.onClick.AddListener(entry.GetComponent<AchivementsUnlock>().GetPrize);
            }

            // The NGUI root whose widgets make room for a banner at the bottom of the menu, which fills the canvas.
            ((RectTransform)menu.transform).sizeDelta = new Vector2(1280, 720);
            // Widgets are children of the UIRoot object, and BannerSetup gets the root, three
            // widgets and the menu rect sized 1280 by 720 just above.
            var root = Obj("UIRoot");
            UIWidget Widget(string name) => Obj(name, root.transform).Add<UIWidget>();
            root.Add<BannerSetup>(b => { b.uiRoot = root.Add<UIRoot>(); b.menuWidget = Widget("MenuWidget"); b.userWidget = Widget("UserWidget");
                // The banner widget starts inactive, with scale 0.85 and min 115, max 0.
                b.bannerWidget = Widget("BannerWidget"); b.bannerWidget.gameObject.SetActive(false); b.scale = 0.85f; b.min = 115; b.max = 0;
                b.rt = new[] { (RectTransform)menu.transform }; });
        }

        // A carousel: a scroll rect whose content holds count panels with canvas groups; [0] is the content.
        static Transform[] Scroll(GameObject go, string content, string panel, int count, float start)
        {
            // The content starts shifted by start on x, and the scroll rect moves only
            // horizontally.
            var c = UI(content, go.transform).GetComponent<RectTransform>();
            c.anchoredPosition = new Vector2(start, 0);
            go.Add<ScrollRect>(s => { s.content = c; s.vertical = false; });
            // The result has count + 1 entries: count 5 gives [content, panel1 … panel5], each
            // panel carrying a CanvasGroup.
            return new Transform[] { c }.Concat(Enumerable.Range(1, count).Select(i => UI(panel + i, c).Add<CanvasGroup>().transform)).ToArray();
        }
    }
}
