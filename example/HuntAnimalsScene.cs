using UnityEngine;
using UnityEngine.AI;
using UnityEngine.Events;
using UnityEngine.UI;
using RootMotion.FinalIK;
using static Example.Build;

namespace Example
{
    public static partial class Scenes
    {
        // Layer of the animals' shot-alarm triggers: the rifles' own ray skips it, the alarm's ray sees it.
        const int AlarmLayer = 8;

        // The hunt's animals: one of each species on the meadow to the player's right, and a second deer (the Forest
        // level wants two), the waypoints they roam, the point grid, scoring with its rewards and pop-ups, the danger indicator
        // and the backpack (the camera that walks the player to a carcass is the world part's CameraAnimationFor).
        static partial void HuntAnimals()
        {
            foreach (WeaponController gun in Object.FindObjectOfType<GunHanddle>().guns) gun.layerMask = ~(1 << AlarmLayer);
            var player = GameObject.Find("Player");
            var hud = GameObject.Find("HUD").transform;

            var waypoints = Obj("Waypoints").Add<BHPoints>();
            foreach (var p in new[] { new Vector3(30, 0, 45), new Vector3(60, 0, 45), new Vector3(45, 0, 75), new Vector3(75, 0, 20), new Vector3(20, 0, 80) })
                waypoints.points.Add(Obj("Point" + (waypoints.points.Count + 1), waypoints.transform, p).transform);
            var grid = Obj("PointGrid").Add<BHCreaterPoints>(c => { c.step = 20; c.scale = 40; c.y = 10; });
            grid.objToSpawn = grid.gameObject;

            Obj("GameLogics").Add<BHGameLogics>(g => g.rewards = new[]
            {
                Reward("Deer", 50, 10), Reward("Boar", 40, 8), Reward("Fox", 30, 6), Reward("Wolf", 60, 12),
                Reward("Bear", 100, 20), Reward("Lynx", 70, 14), Reward("headshot", 25, 5),
            });
            UI("Tutorial", hud).Add<BHTutorialLevelLogic>(t =>
            {
                t.tutorialObj = t.gameObject;
                t.back = Img("Back", t.transform);
                t.back.color = new Color(1, 1, 1, 0);
                t.coin = new BHTutorialLevelLogic.Coins { CoinLabel = Label("CoinPopup", t.transform) };
                t.coin.CoinsAnim = t.coin.CoinLabel.gameObject.Add<TweenPosition>(a => { a.from = new Vector3(0, -40, 0); a.to = new Vector3(0, 40, 0); a.duration = 1; });
                t.experience = new BHTutorialLevelLogic.Experience { ExpLabel = Label("ExpPopup", t.transform) };
                t.experience.ExperienceAnim = t.experience.ExpLabel.gameObject.Add<TweenPosition>(a => { a.from = new Vector3(80, -40, 0); a.to = new Vector3(80, 40, 0); a.duration = 1; });
            });
            UI("Danger", hud).Add<BH_Danger>(d =>
            {
                d.dangerIndicator = d.gameObject.Add<CanvasGroup>(c => c.alpha = 0);
                d.speedExtinction = 0.05f;
                d.Tdanger = d.transform;
                d.Ticone = Img("DangerIcon", d.transform, Sprite("danger_icon")).transform;
                d.inidicator01 = Img("DangerBar1", d.transform, Sprite("danger_bar"));
                d.inidicator02 = Img("DangerBar2", d.transform, Sprite("danger_bar"));
                d.ang = Mathf.PI / 2;
            });
            var bag = UI("Backpack", hud).Add<BHBagControll>(b =>
            {
                b.slots = 4;
                b.capacityText = Label("Capacity", b.transform, "0 / 4");
                b.PickUpMassage = Label("PickUpMessage", b.transform, "Carcass in the backpack").gameObject;
                b.BagDoneMassage = Label("BagFullMessage", b.transform, "The backpack is full").gameObject.Inactive();
                b.backpackInterface = new BHBagControll.Interface { backpack = b.gameObject.Add<CanvasGroup>(c => c.alpha = 0),
                    progress = Img("BagBar", b.transform, Sprite("bag_bar")), message = Img("BagIcon", b.transform, Sprite("bag")),
                    alphaSpeed = 4, progressSpeed = 1 };
                b.backpackInterface.progress.fillAmount = 0;
            });
            // Species, place, height, length, health, walk and run speeds, sight, and for predators reach² and strike.
            Animal<BHDeer>("Deer", new Vector3(10, 0, 27), 1.3f, 1.6f, 150, 1.5f, 7, 1, bag, "Deer");
            Animal<BHDeer>("Deer", new Vector3(20, 0, 74), 1.3f, 1.6f, 150, 1.5f, 7, 1, bag, "Deer").name = "Deer2";
            Animal<BHBoar>("Boar", new Vector3(5.3f, 0, 5.3f), 0.9f, 1.4f, 200, 1.5f, 6, 0.5f, bag);
            Animal<BHFox>("Fox", new Vector3(40, 0, 12), 0.6f, 1, 60, 2, 8, 0.5f, bag);
            Predator(Animal<BHWolf>("Wolf", new Vector3(30, 0, 43), 0.9f, 1.4f, 150, 2, 6, 2.25f, bag, "Wolf"), 6.25f, 10);
            Predator(Animal<BHBear>("Bear", new Vector3(50, 0, 27), 1.3f, 2, 400, 1.5f, 5, 2.25f, bag, "Bear"), 9, 20);
            Predator(Animal<BHLynx>("Lynx", new Vector3(60, 0, 5), 0.7f, 1.1f, 120, 2, 7, 1.5f, bag), 4, 10);
        }

        static BHGameLogics.Reward Reward(string key, int coins, int exp) => new BHGameLogics.Reward { key = key, coins = coins, exp = exp };

        static void Predator(BHAnimalsLogic animal, float reachSquared, float strike)
        {
            Set(animal, "attackDistance", reachSquared);
            Set(animal, "attackDamage", strike);
            animal.agent.stoppingDistance = 1.5f;
        }

        // An animal: logic, agent, animator, IK object, body and a ragdoll of the same bones, hit zones (X1 body,
        // X5 head with a text), the shot-alarm trigger, the carcass's Useable feeding the backpack, the HUD
        // marker and its sounds. A trophy names the pref the trophy room reads.
        static T Animal<T>(string name, Vector3 position, float height, float length, float health, float walk, float run,
            float sight, BHBagControll bag, string trophy = null) where T : BHAnimalsLogic
        {
            var go = Obj(name, null, position);
            var animal = go.Add<T>();
            animal.key = name;
            animal.Health = health;
            animal.SpeedWalk = walk;
            animal.SpeedRun = run;
            Set(animal, "seeDistance", sight);
            animal.agent = go.Add<NavMeshAgent>(a => a.speed = walk);
            animal.anim = go.Add<Animator>(a => a.runtimeAnimatorController = Controller(Anim("idle", 1, true), Anim("walk", 1, true), Anim("run", 0.6f, true), Anim("attack1", 0.8f), Anim("attack2", 0.8f)));
            animal.animController = go.Add<BHAnimalsAnimatorController>(c => { c.agent = animal.agent; c.animator = animal.anim; });
            animal.GQ = Obj("IK", go.transform).Add<GrounderQuadruped>();
            string lower = name.ToLower();
            animal.audio = new BHAnimalsLogic.Audio { audio = go.Add<AudioSource>(s => s.playOnAwake = false),
                clips = new[] { Clip(lower + "_cry", 1) }, attackClips = new[] { Clip(lower + "_attack", 0.5f) } };
            animal.trophy = trophy != null;
            animal.trophySetting = new BHAnimalsLogic.Trophy { SetPrefs = trophy, key = trophy, icon = Texture(lower + "_trophy"), arrow = Texture(lower + "_arrow") };
            var body = Bones("Body", go.transform, height, length, false);
            var ragdoll = Bones("Ragdoll", go.transform, height, length, true).Inactive();
            Set(animal, "body", body);
            Set(animal, "deadbody", ragdoll);
            Zone("BodyHit", go.transform, new Vector3(0, height / 2, 0), new Vector3(0.8f, height, length), AS_BulletHiter.DamageMultiplication.X1);
            Zone("HeadHit", go.transform, new Vector3(0, height + 0.3f, 0), Vector3.one * 0.6f, AS_BulletHiter.DamageMultiplication.X5)
                .GetComponent<AS_BulletHiter>().Text = Engine.MakeAsset(Obj("HeadshotText").Add<Text>(t => t.text = "HEADSHOT!").gameObject);
            if (animal is BHDeer deer)
            {
                deer.deerMesh = body.Add<SkinnedMeshRenderer>(r => r.material = new Material("deer_fur"));
                deer.deadbodyMesh = ragdoll.Add<SkinnedMeshRenderer>();
            }

            var alarm = Obj("Trigger", go.transform);
            alarm.layer = AlarmLayer;
            alarm.Add<SphereCollider>(s => { s.isTrigger = true; s.radius = 8; });
            alarm.Add<BHAnimalTrigger>();
            var use = Obj("Use", go.transform).Add<Useable>(u =>
            {
                u.Radius = 4;
                u.scale = 10;
                u.iconStandalone = Texture("use_icon");
                u.HideWhenUsed = true;
                u.onUse = new UnityEvent();
                u.onUse.AddListener(() => bag.AddToBackpack(animal));
            });
            use.enabled = false;
            Obj("Marker", go.transform, Vector3.up * (height + 1)).Add<bl_Hud>(h => h.HudInfo.m_Icon = Texture("animal_marker"));
            return animal;
        }

        // The bones a body and its ragdoll share; the ragdoll's have rigidbodies.
        static GameObject Bones(string name, Transform parent, float height, float length, bool ragdoll)
        {
            var root = Obj(name, parent);
            var spine = Obj("Spine", root.transform, new Vector3(0, height / 2, 0));
            var neck = Obj("Neck", spine.transform, new Vector3(0, height / 2, length / 2));
            if (ragdoll) { spine.Add<Rigidbody>(); neck.Add<Rigidbody>(); }
            return root;
        }

        static GameObject Zone(string name, Transform parent, Vector3 position, Vector3 size, AS_BulletHiter.DamageMultiplication multiplication)
        {
            var zone = Obj(name, parent, position);
            zone.Add<BoxCollider>(b => b.size = size);
            zone.Add<AS_BulletHiter>(h =>
            {
                h.damageMultiplication = multiplication;
                h.ParticleHit = Prefab("BloodFX");
                h.DecayFX = Prefab("BloodDecal");
                h.Sounds = new[] { Clip("flesh_hit", 0.3f), Clip("bone_hit", 0.3f) };
            });
            return zone;
        }
    }
}
