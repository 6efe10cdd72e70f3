using UnityEngine;
using UnityEngine.UI;
using static Example.Build;

namespace Example
{
    public static partial class Scenes
    {
        // The hunt's player: ground, a target, the player with its cameras, flashlight and two rifles (a scoped
        // bolt-action and a carbine loaded round by round), the bullet camera, the HUD, the inventory with a
        // chest, the pause menu and the achievements.
        static partial void HuntPlayer()
        {
            var ground = Obj("Ground", null, new Vector3(0, -0.5f, 0));
            ground.tag = "ground";
            ground.Add<BoxCollider>(b => b.size = new Vector3(400, 1, 400));
            var target = Obj("Target", null, new Vector3(0, 1.5f, 40));
            target.Add<BoxCollider>(b => b.size = new Vector3(1, 2, 1));
            target.Add<AS_BulletHiter>(h => h.ParticleHit = Prefab("BloodFX"));
            Item rifleItem = NewItem(TypeItem.Weapon, "Rifle", 1, "Bolt-action rifle with a scope"),
                carbineItem = NewItem(TypeItem.Weapon, "Carbine", 1, "Lever carbine, loaded round by round"),
                rifleRounds = NewItem(TypeItem.Ammo, "RifleRounds", 15, "Rounds for the rifle"),
                carbineRounds = NewItem(TypeItem.Ammo, "CarbineRounds", 10, "Rounds for the carbine");

            // The HUD.
            var hud = UI("HUD");
            hud.Add<BHWeaponEventAggregator>();
            var ammoHud = UI("Ammo", hud.transform).Add<BHAmmoControll>(a =>
            {
                a.ammoText = Label("AmmoText", a.transform);
                a.bulletParent = UI("Bullets", a.transform).transform;
                a.bulletFull = Sprite("bullet_full");
                a.bulletEmpty = Sprite("bullet_empty");
                a.bulletPrefab = Engine.MakeAsset(Img("BulletIcon", null, a.bulletFull).gameObject);
            });
            UI("ZoomButton", hud.transform).Add<BHZoomButton>(z =>
            {
                z.enable = new BHZoomButton.Scope { enableScope = new[] { true, false, true, false, false } };
                z.active = Sprite("zoom_on");
                z.inActive = Sprite("zoom_off");
                z.zoomButton = Img("ZoomIcon", z.transform, z.inActive);
            });
            UI("ZoomSlider", hud.transform).Add<BHZoomSlider>(z =>
            {
                z.Slider = Img("SliderMark", z.transform).transform;
                z.count = new[] { 3, 1, 3, 1, 1 };
                z.zoomButton = new Button[3];
                for (int i = 0; i < 3; i++)
                {
                    z.zoomButton[i] = Btn("Zoom" + (i + 1), z.transform);
                    Label("Text", z.zoomButton[i].transform, "x" + (2 << i));
                }
            });
            UI("ReloadButton", hud.transform).Add<BHShowReloadedButton>(r =>
            {
                r.enable = new BHShowReloadedButton.Scope { enableScope = new[] { true, false, true, false, false } };
                r.reloadedButton = Btn("Reload", r.transform).gameObject;
            });
            // Shown while the arms are up: a target within autoshot range under the crosshair.
            var autoShot = Img("AutoShot", hud.transform).gameObject.Inactive();
            WeaponController.upArmsEvent.AddListener(autoShot.SetActive);

            // The inventory: bag cells holding rifle rounds, two weapon cells, and a chest with rounds and the carbine.
            var ui = UI("InventoryUI", hud.transform).Add<InventoryInterface>();
            var panel = UI("InventoryPanel", ui.transform).Inactive();
            ui.inventoryPanel = panel;
            var inventory = ui.gameObject.Add<Inventory>();
            inventory.weapons = new[] { rifleItem, carbineItem, NewItem(TypeItem.Weapon, "SniperRifle", 1, "Scoped rifle for long shots"),
                NewItem(TypeItem.Weapon, "Shotgun", 1, "Double-barrelled shotgun"), NewItem(TypeItem.Weapon, "Crossbow", 1, "A silent crossbow") };
            inventory.cells = new Cell[4];
            for (int i = 0; i < 4; i++) inventory.cells[i] = NewCell<Cell>("Cell" + (i + 1), panel.transform, TypeItem.Ammo);
            inventory.cells[0].ItemSlot = rifleRounds;
            inventory.cells[0].CountItems = 12;
            inventory.weaponCells = new[] { NewCell<Cell>("WeaponCell1", panel.transform, TypeItem.Weapon), NewCell<Cell>("WeaponCell2", panel.transform, TypeItem.Weapon) };
            var chest = UI("Chest", panel.transform);
            int n = 0;
            foreach (var (item, count) in new[] { (carbineRounds, 14), (rifleRounds, 12), (carbineItem, 1) })
            {
                var cell = NewCell<CellChest>("ChestCell" + ++n, chest.transform, item.ItemType);
                cell.ItemSlot = item;
                cell.CountItems = count;
                ui.createCell.Add(cell.gameObject);
            }
            ui.tooltip = UI("Tooltip", panel.transform).Inactive();
            ui.tooltipText = Label("TooltipText", ui.tooltip.transform);

            // Pause.
            var menu = UI("GameMenu", hud.transform).Add<NGameMenu>();
            menu.pausePanel = UI("PausePanel", menu.transform);
            Label("PauseTitle", menu.pausePanel.transform, "Pause");
            Btn("ResumeButton", menu.pausePanel.transform, menu.OnResumeButton_Click);

            // The player.
            var player = Obj("Player", null, new Vector3(0, 1, 0));
            player.tag = "Player";
            var fps = player.Add<FPSController>();
            player.Add<FPSInputController>();
            player.Add<CrossPlatformAutoSensitivity>();
            var hands = player.Add<GunHanddle>();
            player.Add<BHDamage>();
            Obj("DogPoint", player.transform, new Vector3(1, -1, -2));
            var head = Obj("Head", player.transform, new Vector3(0, 0.7f, 0)).transform;
            fps.cameraTransform = head;
            Obj("FPSCamera", head).Add<Camera>().tag = "MainCamera";
            Obj("WeaponCamera", head).Add<Camera>(c => c.fieldOfView = 50);
            Obj("NormalWeaponPosition", head);
            Obj("Flashlight", head, new Vector3(0.3f, -0.2f, 0.2f)).Add<Light>(l => l.enabled = false).gameObject
                .Add<flashlight>(f => { f.minIntensity = 0.6f; f.maxIntensity = 1.4f; f.intesity = 1; f.amplitude = 4; f.lerp = 0.1f; });
            var guns = Obj("Guns", head, new Vector3(0.2f, -0.2f, 0.4f)).transform;
            var bulletCamera = Obj("BulletCamera").Add<Camera>().gameObject.Inactive();

            var rifle = NewGun("Rifle", guns, rifleRounds, 5, new[] { 30, 15, 8 },
                Anim("idle", 1, true), Anim("shot", 0.4f), Anim("bolt", 0.8f), Anim("reload", 2), Anim("none", 1, true));
            rifle.bolt = rifle.scope = true;
            rifle.AutoshotDistance = 30;
            rifle.AutoShotDistanceZoom = 150;
            rifle.ammo.Damage = 100;
            rifle.audio.bolt = Clip("rifle_bolt", 0.5f);
            rifle.audio.boltDelay = 0.2f;
            rifle.audio.shell = Clip("shell_drop", 0.3f);
            rifle.effect.shell = Prefab("Shell");
            rifle.effect.shell.Add<Rigidbody>();
            rifle.effect.shellTransform = Obj("ShellPoint", rifle.transform, new Vector3(0.05f, 0.05f, 0.1f)).transform;
            rifle.effect.shellTime = 0.3f;
            var flight = Obj("FlyingBullet", rifle.transform).Add<BH_Bullet>(b =>
            {
                b.bulletCamera = bulletCamera;
                b.CameraFieldMin = 20;
                b.CameraFieldMax = 50;
            });
            flight.bullets = new[] { new BH_Bullet.Bullets { bulletObj = Obj("BulletModel", flight.transform).Inactive(),
                speedRotBulletToFly = 720, minimumDistanceOfDefeat = 10, maximumDistanceOfDefeat = 300 } };
            rifle.Bullet = flight;

            // Guns loaded round by round: reload_one loops, its event counting a round, then reload_bolt.
            WeaponController RoundByRound(string name, Item rounds, int magazine, int fov, float auto, float autoZoom, float damage)
            {
                var gun = NewGun(name, guns, rounds, magazine, new[] { fov },
                    Anim("idle", 1, true), Anim("shot", 0.3f), Anim("reload", 0.5f), Anim("reload_one", 0.5f, true, (0.4f, "OnLoopAnimation")),
                    Anim("reload_bolt", 0.6f), Anim("none", 1, true));
                gun.chargeNumberCartridges = true;
                gun.AutoshotDistance = auto;
                gun.AutoShotDistanceZoom = autoZoom;
                gun.ammo.Damage = damage;
                return gun;
            }
            RoundByRound("Carbine", carbineRounds, 6, 40, 50, 80, 60);

            // The menu's other guns: a second scoped bolt-action, and two more loaded round by round.
            var sniper = NewGun("SniperRifle", guns, rifleRounds, 4, new[] { 20, 10, 5 },
                Anim("idle", 1, true), Anim("shot", 0.5f), Anim("bolt", 1), Anim("reload", 2.5f), Anim("none", 1, true));
            sniper.bolt = sniper.scope = true;
            sniper.AutoshotDistance = 40;
            sniper.AutoShotDistanceZoom = 250;
            sniper.ammo.Damage = 150;
            sniper.effect.shell = Prefab("Shell");
            sniper.effect.shell.Add<Rigidbody>();
            sniper.effect.shellTransform = Obj("ShellPoint", sniper.transform).transform;
            RoundByRound("Shotgun", carbineRounds, 2, 50, 20, 30, 80);
            RoundByRound("Crossbow", carbineRounds, 1, 50, 20, 30, 120);
            hands.guns = guns.GetComponentsInChildren<WeaponController>(true);
        }

        static GameObject Prefab(string name) => Engine.MakeAsset(Obj(name));

        static Item NewItem(TypeItem type, string id, int maxStack, string tooltip)
        {
            var item = ScriptableObject.CreateInstance<Item>();
            item.name = item.IdItem = item.NameItem = id;
            item.ItemType = type;
            item.MaxStack = maxStack;
            item.TooltipItem = tooltip;
            item.IconItem = Sprite(id + "_icon");
            return item;
        }

        static T NewCell<T>(string name, Transform parent, TypeItem type) where T : Cell
        {
            var go = UI(name, parent);
            go.Add<Image>();
            var cell = go.Add<T>(c => { c.currentItemType = type; c.normalSprite = Sprite("cell"); c.activeSprite = Sprite("cell_active"); });
            Set(cell, "CountItem", Label("Count", go.transform));
            var icon = Img("Icon", go.transform);
            icon.enabled = false;
            Set(cell, "itemImage", icon);
            return cell;
        }

        // A gun of the holder, kept inactive until a weapon cell takes it in hand; its animator sends clip events to it.
        static WeaponController NewGun(string name, Transform holder, Item rounds, int magazine, int[] zoomFov, params AnimationClip[] clips)
        {
            var go = Obj(name, holder).Inactive();
            go.Add<Animator>(a => a.runtimeAnimatorController = Controller(clips));
            var source = go.Add<AudioSource>(s => s.playOnAwake = false);
            var muzzle = Obj("Muzzle", go.transform, new Vector3(0, 0.05f, 0.8f)).transform;
            return go.Add<WeaponController>(w =>
            {
                w.animation = new WeaponController.Animation { idle = "idle", shot = "shot", reload = "reload", bolt = "bolt" };
                w.audio = new WeaponController.Audio { audioSource = source, shot = Clip(name.ToLower() + "_shot", 1), reload = Clip(name.ToLower() + "_reload", 1) };
                w.effect = new WeaponController.Effect { particleSystem = Prefab("MuzzleFlash"), muzzleTransform = muzzle, ParticleHit = Prefab("HitFX") };
                w.ammo = new WeaponController.Ammo { ammoItem = rounds, ammoPack = magazine };
                w.position = new WeaponController.Position { ZoomPos = Obj("ZoomPos", go.transform, new Vector3(0, 0.08f, 0)).transform };
                w.ZoomFOVLists.AddRange(zoomFov);
                w.MaxShotDistance = 500;
                w.KickPower = 3;
                w.noiseX = w.noiseY = 30;
                w.layerMask = ~0;
            });
        }
    }
}
