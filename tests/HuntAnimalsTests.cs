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
        static Game Hunt(string scene = "Forest", string prefs = "{\"Rifle_ammo\": 5}") => new Game(scene, prefs);

        [Fact]
        public void HitsDealTheZonesDamageWithEffectsAndADeadAnimalTakesNoMore()
        {
            using var game = Hunt();
            Aim(game, "Deer/HeadHit");
            var head = game.Do("key Mouse0\nwait 0.2\nshow");
            Assert.Contains("text \"HEADSHOT!\"", head);
            Assert.Matches(@"HeadHit  pos [^\n]*\n\s+BloodDecal\(Clone\)", head);
            Assert.Contains("BloodFX(Clone)", head);
            Assert.Contains("SoundHit(Clone)", head);
            Assert.Matches("sound (flesh|bone)_hit volume 1", head);
            Assert.Contains("\"HeadshotDeer\": 1", game.Prefs); // 100 x5 kills the deer's 150
            Assert.Contains("\"Money\": 75", game.Prefs);       // the deer and the headshot
            game.Do("wait 1.1");
            Aim(game, "Wolf/BodyHit");
            var body = game.Do("key Mouse0\nwait 1.3\nshow");
            Assert.Matches(@"Wolf  [^\n]*anim", body); // 100 x1 leaves the wolf's 150 alive
            Aim(game, "Deer/HeadHit");
            var dead = game.Do("key Mouse0\nwait 0.2\nshow");
            Assert.Equal(3, Count(dead, "BloodFX(Clone)"));
            Assert.Equal(1, Count(dead, "HEADSHOT!"));
            Assert.Contains("\"Money\": 75", game.Prefs);
            Assert.Contains("\"AllDeath\": 1", game.Prefs);
            Assert.DoesNotContain("SoundHit(Clone)", game.Do("wait 3\nshow")); // each hit's sound is gone after 3 s
        }

        static void Aim(Game game, string name)
        {
            var head = Where(game, "Head");
            var target = Where(game, name);
            double dx = target[0] - head[0], dy = target[1] - head[1], dz = target[2] - head[2];
            double yaw = Math.Atan2(dx, dz) * 180 / Math.PI - Where(game, "Player")[4];
            double pitch = -Math.Atan2(dy, Math.Sqrt(dx * dx + dz * dz)) * 180 / Math.PI - (head[3] > 180 ? head[3] - 360 : head[3]);
            yaw = (yaw + 540) % 360 - 180;
            // Two degrees a frame per unit of axis; the view follows a frame later.
            game.Do(FormattableString.Invariant($"axis Mouse X {yaw / 2}\naxis Mouse Y {-pitch / 2}\nwait 0.02\naxis Mouse X 0\naxis Mouse Y 0\nwait 0.02"));
        }

        // Position and rotation (x, y) of an object as show prints them.
        static double[] Where(Game game, string name)
        {
            var m = Regex.Match(game.Do("show " + name), @"\n\S+  pos \(([-\d.]+), ([-\d.]+), ([-\d.]+)\)(?:  rot \(([-\d.]+), ([-\d.]+))?");
            return Enumerable.Range(1, 5).Select(i => m.Groups[i].Success ? double.Parse(m.Groups[i].Value, CultureInfo.InvariantCulture) : 0).ToArray();
        }

        static int Count(string text, string part) => text.Split(part).Length - 1;
    }
}
