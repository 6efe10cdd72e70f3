/*
 * Plays hunts from the console and checks what the game shows and stores. Each test opens a Game
 * on a level scene, turns the view with Aim, fires with the Mouse0 key, moves time on with wait,
 * and reads the results from show output and the prefs text. Aim, Speed, Offset and Distance all
 * rest on the way Where parses the first pos/rot line that show prints, so they depend on that
 * output format. Until polls the player's health a tenth of a second at a time. Each test disposes
 * its Game, which deletes the prefs file it created.
 */
using System;
using System.Globalization;
using System.Linq;
using System.Text.RegularExpressions;
using Xunit;

namespace Tests
{
    // The hunt's animals, scoring, danger, achievements and backpack, played from the console.
    public class HuntAnimalsTests
    {
        /// <summary>
        /// Every hunt starts from a prefs file whose only entry is five rifle rounds, so money,
        /// kills and unlocks have no entries until the hunt writes them, unless a test passes prefs
        /// of its own.
        /// </summary>
        static Game Hunt(string scene = "Forest", string prefs = "{\"Rifle_ammo\": 5}") => new Game(scene, prefs);

        [Fact]
        public void HitsDealTheZonesDamageWithEffectsAndADeadAnimalTakesNoMore()
        {
            using var game = Hunt();
            Aim(game, "Deer/HeadHit");
            // The 0.2 s wait lets the hit's effects appear before a bare show lists the whole
            // scene.
            var head = game.Do("key Mouse0\nwait 0.2\nshow");
            Assert.Contains("text \"HEADSHOT!\"", head);
            // The decal shows up as a child of the head zone, on the indented line right after it.
            Assert.Matches(@"HeadHit  pos [^\n]*\n\s+BloodDecal\(Clone\)", head);
            Assert.Contains("BloodFX(Clone)", head);
            Assert.Contains("SoundHit(Clone)", head);
            Assert.Matches("sound (flesh|bone)_hit volume 1", head);
            Assert.Contains("\"HeadshotDeer\": 1", game.Prefs); // 100 x5 kills the deer's 150
            Assert.Contains("\"Money\": 75", game.Prefs);       // the deer and the headshot
            game.Do("wait 1.1");
            Aim(game, "Wolf/BodyHit");
            var body = game.Do("key Mouse0\nwait 1.3\nshow");
            // A wolf that is still alive keeps its animator, which show prints as anim on the
            // wolf's line.
            Assert.Matches(@"Wolf  [^\n]*anim", body); // 100 x1 leaves the wolf's 150 alive
            Aim(game, "Deer/HeadHit");
            var dead = game.Do("key Mouse0\nwait 0.2\nshow");
            // Three BloodFX clones stand for the first head hit, the wolf's body hit and this shot
            // at the dead deer, so a dead animal still bleeds, but it gives no second HEADSHOT!
            // and no more money.
            Assert.Equal(3, Count(dead, "BloodFX(Clone)"));
            Assert.Equal(1, Count(dead, "HEADSHOT!"));
            Assert.Contains("\"Money\": 75", game.Prefs);
            Assert.Contains("\"AllDeath\": 1", game.Prefs);
            Assert.DoesNotContain("SoundHit(Clone)", game.Do("wait 3\nshow")); // each hit's sound is gone after 3 s
        }

        [Fact]
        public void DeathSwapsToTheRagdollAndIsScoredCountedAndReported()
        {
            using var game = Hunt();
            // Before the shot, the deer's marker is hidden.
            var alive = game.Do("show Deer");
            Assert.Contains("hud hidden icon deer_trophy", alive);
            // The neck's offset from the deer's root is taken before death and compared with the
            // ragdoll's neck offset afterwards.
            var neck = Offset(game, "Deer/Body/Spine/Neck");
            Aim(game, "Deer/HeadHit");
            var death = game.Do("key Mouse0\nwait 0.6\nshow Deer");
            Assert.Contains("sound deer_cry", death);
            // After the swap, the deer's lines hold no IK, no animator and no Body child.
            Assert.DoesNotContain("IK", death);
            Assert.DoesNotContain("anim", death);
            Assert.DoesNotContain("Body  ", death);
            Assert.Contains("hud shown icon deer_trophy", death);
            Assert.True(neck.Zip(Offset(game, "Deer/Ragdoll/Spine/Neck"), (a, b) => Math.Abs(a - b)).Max() < 0.05); // the ragdoll takes the body's pose
            var at = Where(game, "Deer");
            Assert.Equal(at, Where(game, "Deer", "wait 2"));                   // and the agent is off
            // Kill and headshot counts go into prefs as integers, and danger goes in as a float.
            foreach (var pref in new[] { "\"DeathDeer\": 1", "\"AllDeath\": 1", "\"HeadshotDeer\": 1", "\"AllHeadshot\": 1", "\"danger\": 1.0" })
                Assert.Contains(pref, game.Prefs);
            foreach (var (scene, animal, wait) in new[] { ("Meadow", "Fox", "wait 12"), ("Taiga", "Wolf", "") }) // their ragdolls too, inactive till the swap
            {
                using var other = Hunt(scene);
                // The Meadow run waits twelve seconds before it aims at the fox.
                other.Do(wait);
                Aim(other, animal + "/HeadHit");
                Assert.Contains("  Ragdoll  pos", other.Do("key Mouse0\nwait 0.6\nshow " + animal));
            }
        }

        [Fact]
        public void PreyFleeOnSightOrTwoSecondsAfterAHitAndSettleAtWaypoints()
        {
            using var game = Hunt();
            Aim(game, "Boar/BodyHit");
            // The shot is fired with no wait, because Speed runs its own wait before it reads the
            // animator.
            game.Do("key Mouse0");
            Assert.InRange(Speed(game, "wait 1.6", "Boar"), 1.5, 3);  // hurt, not yet fleeing
            Assert.InRange(Speed(game, "wait 1", "Boar"), 4.5, 6);    // two seconds on it runs
            var later = game.Do("wait 15\nshow Boar\nshow Deer");
            Assert.Contains("Speed 1.5", later);                      // the boar walks between waypoints
            Assert.Matches(@"Deer  pos \((30, 0, 45|60, 0, 45|45, 0, 75|75, 0, 20|20, 0, 80)\)[^\n]*Speed 0\r?\n", later); // the deer stands at one

            // A fresh hunt covers the case where the player walks toward the boar from the moment
            // of the shot.
            using var near = Hunt();
            Aim(near, "Boar/BodyHit");
            near.Do("key Mouse0\naxis Vertical 1");
            Assert.InRange(Speed(near, "wait 1", "Boar"), 4.5, 6);    // within sight it runs at once
        }

        [Fact]
        public void PredatorsChaseAndStrikeOnTheirBeatTheBearOnlyWhileTheGameRuns()
        {
            using var game = Hunt();
            Aim(game, "Wolf/BodyHit");
            // The body shot leaves the wolf alive, so it turns on the player.
            game.Do("key Mouse0");
            Assert.Contains("Attack true", Until(game, "fill 0.9", "Wolf"));  // the wolf turned on the player and struck
            // Half a second after the first strike the attack sound plays, and 0.6 s after that
            // health drops to 0.8, so the strikes come on a steady beat.
            Assert.Contains("sound wolf_attack", game.Do("wait 0.5"));
            Assert.Contains("fill 0.8", game.Do("wait 0.6\nshow Health"));
            // Distance measures on the ground plane, so this checks that the wolf is close on the
            // horizontal.
            Assert.True(Distance(game, "Wolf") < 2.5);
            Aim(game, "Wolf/HeadHit");
            game.Do("key Mouse0\nwait 1.5");                                  // its death ends the danger late in the countdown
            Aim(game, "Bear/BodyHit");
            Assert.Contains("fill 0.9", game.Do("key Mouse0\nwait 2\nshow DangerBar1")); // and the bear's starts it afresh

            // The bear is tested in a hunt of its own, so its strikes can be counted up to the
            // game menu's loss.
            using var bear = Hunt();
            Aim(bear, "Bear/BodyHit");
            bear.Do("key Mouse0");
            Until(bear, "fill 0.8", "Bear");
            Assert.Contains("fill 0.8", bear.Do("wait 1.5\nshow Health"));
            Assert.Contains("fill 0.6", bear.Do("wait 0.6\nshow Health"));
            // After OnLoss, four seconds bring no further strike, so health stays at 0.6.
            Assert.Contains("fill 0.6", bear.Do("call GameMenu NGameMenu.OnLoss\nwait 4\nshow Health"));

            using var lynx = Hunt();
            Aim(lynx, "Lynx/BodyHit");
            // Fourteen seconds give the lynx time to act either way.
            var after = lynx.Do("key Mouse0\nwait 14\nshow Health\nshow Danger");
            Assert.Equal(after.Contains("fill"), after.Contains("alpha 1"));  // it attacks (strikes, danger) or attacks animals: nothing
        }

        [Fact]
        public void AShotAlarmsTheAnimalOnItsLineASecondLater()
        {
            using var game = Hunt();
            Aim(game, "Wolf");
            game.Do("axis Mouse X 2\nwait 0.02\naxis Mouse X 0\nwait 0.02\nkey Mouse0"); // four degrees beside it
            // At 0.8 s the danger indicator is still hidden and the wolf only walks; at 1.4 s it
            // shows, and a second later the wolf runs.
            Assert.Contains("alpha 0", game.Do("wait 0.8\nshow Danger"));
            Assert.InRange(Speed(game, "", "Wolf"), 1.5, 2.5);
            Assert.Contains("alpha 1", game.Do("wait 0.6\nshow Danger"));
            Assert.True(Speed(game, "wait 1", "Wolf") > 4);
        }

        [Fact]
        public void DangerFadesInTurnsDrainsAndSendsTheBearAway()
        {
            using var game = Hunt();
            Aim(game, "Bear/BodyHit");
            // After the body hit, the player runs backwards for three seconds with LeftShift held,
            // and then both axes are released.
            game.Do("key Mouse0\nwait 2\naxis Vertical -1\nhold LeftShift\nwait 3\nrelease LeftShift\naxis Vertical 0");
            var danger = game.Do("show Danger");
            // The indicator is fully visible and turned about z by some angle.
            Assert.Matches(@"Danger  rot \(0, 0, [\d.]+\)  alpha 1", danger);
            Assert.Matches(@"fill 0\.[6-8]", danger);
            // Four more seconds drain the bar from about 0.6–0.8 to 0.2–0.4.
            Assert.Matches(@"fill 0\.[2-4]", game.Do("wait 4\nshow DangerBar1"));
            // Turn reads the indicator's z rotation after the given commands.
            double Turn(string commands) => double.Parse(Regex.Match(game.Do(commands + "\nshow Danger"), @"Danger  rot \(0, 0, ([\d.]+)").Groups[1].Value, CultureInfo.InvariantCulture);
            Assert.True(Math.Abs(Turn("") - Turn("axis Mouse X 1\nwait 0.2\naxis Mouse X 0\nwait 0.5")) > 3); // it turns as the bear moves on screen
            Assert.InRange(Turn(""), 60, 120);                                  // to the left, where the bear now is
            // Five seconds later danger has faded out, and the bear is then measured moving away.
            Assert.Contains("alpha 0", game.Do("wait 5\nshow Danger"));
            var gone = Distance(game, "Bear");
            Assert.True(Distance(game, "Bear", "wait 2") > gone + 5);  // off to a waypoint
        }

        [Fact]
        public void KillsPayTheirRewardsAndTheLevelsAnimalWinsTheLevel()
        {
            using var game = Hunt();
            Aim(game, "Deer/HeadHit");
            var popups = game.Do("key Mouse0\nwait 0.3\nshow Tutorial");
            // The coin popup sits at x 0 and shows the reward, and the experience popup sits at x
            // 80.
            Assert.Matches(@"CoinPopup  pos \(0, -?\d+(\.\d+)?, 0\)  text ""50!""", popups);
            Assert.Contains("ExpPopup  pos (80, ", popups);
            Assert.Contains("text \"+10!\"", popups);
            Assert.Contains("\"Money\": 75", game.Prefs);  // deer 50 and headshot 25
            Assert.DoesNotContain("unlock", game.Prefs);    // one deer of the two the Forest level wants
            game.Do("wait 9");                               // the second deer, alarmed by the shot, settles at a waypoint
            Aim(game, "Deer2/HeadHit");
            game.Do("key Mouse0\nwait 0.5");
            // The second deer's kill writes the level's unlock under the key "0".
            Assert.Contains("\"0\": \"unlock\"", game.Prefs);
            Assert.Contains("Complete0", game.Do("scene MainMenu\nshow Maps"));

            // The Taiga hunt starts with 100 money, so the 185 checked below includes that
            // balance.
            using var taiga = Hunt("Taiga", "{\"Rifle_ammo\": 5, \"Money\": 100}");
            Aim(taiga, "Wolf/HeadHit");
            taiga.Do("key Mouse0\nwait 0.5");
            Assert.Contains("\"1\": \"unlock\"", taiga.Prefs);
            Assert.Contains("hud shown icon wolf_trophy", taiga.Do("show Wolf/Marker"));
            Assert.Contains("\"Money\": 185", taiga.Prefs);
            var maps = taiga.Do("scene MainMenu\nshow Maps");                  // the store's MissionCompleted shows it
            Assert.Contains("Complete1", maps);
            // This prefs file holds only the Taiga's run, so level 0 shows no completion.
            Assert.DoesNotContain("Complete0", maps);
        }

        [Fact]
        public void AchievementsAdvanceCompleteOnceAndTheFirstLivesOnAcrossScenes()
        {
            using var game = Hunt();
            Aim(game, "Boar/HeadHit");
            // The boar's kill unlocks its achievement exactly once.
            Assert.Equal(1, Count(game.Do("key Mouse0\nwait 0.5"), "log: steam achievement unlocked: Boar hunter"));
            Assert.Contains("\"Boar\": 1.0", game.Prefs);
            Assert.Contains("\"danger\": 1.0", game.Prefs);
            // Loading the Forest again leaves a single Achievements object, not one for each load.
            var again = game.Do("scene Forest\nshow");
            Assert.Equal(1, Count(again, "Achievements  pos"));
            Aim(game, "Boar/HeadHit");
            // A second boar kill unlocks nothing new and keeps Boar at 1.0, while danger rises to
            // 2.0.
            Assert.DoesNotContain("steam", game.Do("key Mouse0\nwait 0.5"));
            Assert.Contains("\"danger\": 2.0", game.Prefs);
            Assert.Contains("\"Boar\": 1.0", game.Prefs);
            var list = game.Do("scene MainMenu\nshow AchievementList");        // the menu's list shows the same progress
            Assert.Contains("Progress2  text \"66.7%\"", list);
            Assert.Contains("Progress3  text \"Done\"", list);
        }

        [Fact]
        public void TheBackpackTakesCarcassesInReachMarksTrophiesAndOnlyShowsWhenFull()
        {
            using var game = Hunt();
            Aim(game, "Deer/HeadHit");
            game.Do("key Mouse0\nwait 0.6");
            Assert.Contains("\"0 / 4\"", game.Do("key E\nshow Backpack"));  // out of reach
            var start = AtTheCarcass(game);
            var take = game.Do("key E\nwait 1\nshow Backpack\nshow CameraAnimation");
            Assert.Contains("Backpack  alpha 1", take);
            Assert.Contains("\"1 / 4\"", take);
            Assert.Contains("PickUpMessage", take);
            Assert.Contains("anim backpack", take);
            Assert.Contains("sound backpack_zip", take);
            Assert.NotEqual(start, Where(game, "Player"));                   // the view walks to it
            Assert.Contains("\"Deer\": \"taken\"", game.Prefs);
            Assert.DoesNotContain("Deer  pos", game.Do("wait 1.5\nshow"));   // the carcass is gone
            Assert.Equal(start, Where(game, "Player"));                      // and the view is back
            Assert.Contains("TrophyName0  text \"RED DEER\"", game.Do("scene MainMenu\nshow TrophyRoom")); // its head in the trophy room

            using var full = Hunt();
            full.Do("scene Forest");                                          // the level again: the old camera hears no more
            Aim(full, "Deer/HeadHit");
            full.Do("key Mouse0\nwait 0.6");
            AtTheCarcass(full);
            Assert.DoesNotContain("log:", full.Do("key E\ncall Deer/Use Useable.OnIconClick\ncall Deer/Use Useable.OnIconClick\ncall Deer/Use Useable.OnIconClick\nwait 0.1")); // its icon clicked
            Assert.Contains("\"4 / 4\"", full.Do("call Deer/Use Useable.OnIconClick\nshow Capacity"));  // a full bag takes no more
            // After 1.5 s the backpack shows the bag-full message instead of the pick-up one.
            var shown = full.Do("wait 1.5\nshow Backpack");
            Assert.Contains("Backpack  alpha 1", shown);
            Assert.Contains("BagFullMessage", shown);
            Assert.DoesNotContain("PickUpMessage", shown);
        }

        /// <summary>
        /// Turns toward the carcass's Use point, walks forward for 6.4 s, and returns where the
        /// player stopped, so later asserts can compare the view's place against it.
        /// </summary>
        static double[] AtTheCarcass(Game game)
        {
            Aim(game, "Deer/Use");
            game.Do("axis Vertical 1\nwait 6.4\naxis Vertical 0\nwait 0.1");
            return Where(game, "Player");
        }

        [Fact]
        public void WaypointsHandOutTheNearestOnceAndTheGridKeepsPointsOverTheGround()
        {
            using var game = Hunt();
            Assert.Equal(10, Count(game.StartOutput, "log: 1"));
            var grid = game.Do("show PointGrid");
            Assert.Equal(8, Count(grid, "Cool GameObject made from Code  pos (")); // the nine, once each, but the player's
            Assert.DoesNotContain("Code  pos (0, 0, 0)", grid);                  // the player stands there
            // Two calls with a range of 60 from the player give Point5 and then Point1, and a
            // third call asks for a random point.
            var points = game.Do("call Waypoints BHPoints.GetPoints Player 60\ncall Waypoints BHPoints.GetPoints Player 60\ncall Waypoints BHPoints.GetRandomPoint");
            Assert.Matches(@"returned Point5\r?\n(.|\n)*returned Point1\r?\n(.|\n)*returned Point\d", points);
            Assert.Contains("returned Point2", game.Do("axis Horizontal 1\nhold LeftShift\nwait 4\nrelease LeftShift\naxis Horizontal 0\ncall Waypoints BHPoints.GetPoints Player 40")); // ahead of where it now stands
        }

        static void Aim(Game game, string name)
        {
            // Aim takes the Head's place and pitch and the Player's yaw.
            var head = Where(game, "Head");
            var target = Where(game, name);
            double dx = target[0] - head[0], dy = target[1] - head[1], dz = target[2] - head[2];
            // The yaw to turn is the ground-plane bearing from the head to the target minus the
            // player's current yaw, which is index 4, the rotation's y.
            double yaw = Math.Atan2(dx, dz) * 180 / Math.PI - Where(game, "Player")[4];
            // The pitch is negated because a positive x rotation looks down, and the head's x is
            // first brought into -180..180, so 350 becomes -10.
            double pitch = -Math.Atan2(dy, Math.Sqrt(dx * dx + dz * dz)) * 180 / Math.PI - (head[3] > 180 ? head[3] - 360 : head[3]);
            // Wrapping into -180..180 makes the turn take the short way, so 270 becomes (810 %
            // 360) - 180 = -90.
            yaw = (yaw + 540) % 360 - 180;
            // Two degrees a frame per unit of axis; the view follows a frame later.
            game.Do(FormattableString.Invariant($"axis Mouse X {yaw / 2}\naxis Mouse Y {-pitch / 2}\nwait 0.02\naxis Mouse X 0\naxis Mouse Y 0\nwait 0.02"));
        }

        // Position and rotation of an object as show prints them after the commands.
        static double[] Where(Game game, string name, string commands = "")
        {
            // The regex takes the first line that has a name followed by pos, together with its
            // rot when the line has one.
            var m = Regex.Match(game.Do(commands + "\nshow " + name), @"\n\S+  pos \(([-\d.]+), ([-\d.]+), ([-\d.]+)\)(?:  rot \(([-\d.]+), ([-\d.]+), ([-\d.]+))?");
            // Indices 0–2 hold the position and 3–5 the rotation, and a group that did not match
            // reads as 0.
            return Enumerable.Range(1, 6).Select(i => m.Groups[i].Success ? double.Parse(m.Groups[i].Value, CultureInfo.InvariantCulture) : 0).ToArray();
        }

        // The eased Speed parameter of an animal's animator after the commands.
        static double Speed(Game game, string commands, string name) =>
            double.Parse(Regex.Match(game.Do(commands + "\nshow " + name), @"Speed ([\d.]+)").Groups[1].Value, CultureInfo.InvariantCulture);

        // A bone's place on its animal.
        static double[] Offset(Game game, string bone) => Where(game, bone).Zip(Where(game, bone.Split('/')[0]), (a, b) => a - b).Take(3).ToArray();

        /// <summary>
        /// The commands run first, and the y difference is left out of the distance.
        /// </summary>
        static double Distance(Game game, string name, string commands = "")
        {
            game.Do(commands);
            var a = Where(game, "Player");
            var b = Where(game, name);
            return Math.Sqrt((a[0] - b[0]) * (a[0] - b[0]) + (a[2] - b[2]) * (a[2] - b[2]));
        }

        // Waits a tenth of a second at a time until the player's health shows the text, then shows the animal.
        static string Until(Game game, string text, string animal)
        {
            // 300 tries of 0.1 s cap the wait at thirty seconds of game time before the exception.
            for (int i = 0; i < 300; i++)
                if (game.Do("wait 0.1\nshow Health").Contains(text)) return game.Do("show " + animal);
            throw new Exception("health never showed " + text);
        }

        /// <summary>
        /// Splitting on the part gives one more piece than it has matches, so "a,b,c" split on ","
        /// gives 3 pieces and a count of 2.
        /// </summary>
        static int Count(string text, string part) => text.Split(part).Length - 1;
    }
}
