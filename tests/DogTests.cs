/*
 * Plays the Forest scene through Game's console commands and checks the dog by what show prints:
 * its position, rotation, animation and HUD state, and the DogButton image. Where turns a show
 * line into six numbers: x, y and z, then the three rotation angles. Bearing and Apart compare two
 * such arrays in the ground plane. This lets the tests check which way the dog faces, and how far
 * it stands from a point, without pinning exact coordinates.
 */
using System;
using System.Globalization;
using System.Linq;
using System.Text.RegularExpressions;
using Xunit;

namespace Tests
{
    // The dog: the Dog key's search, following, waiting and giving up, an animal held at bay, the car, the game's state.
    public class DogTests
    {
        static Game Hunt(string prefs = null) => new Game("Forest", prefs);

        [Fact]
        public void TheDogKeySendsTheDogSearchingTowardTheNearestAnimal()
        {
            using var game = Hunt();
            Assert.Contains("Dog  pos (1, 0, -3)  anim Normal  hud hidden", game.Do("show Dog"));
            Assert.Contains("image dog_inactive", game.Do("show DogButton"));
            var search = game.Do("key Q\nwait 0.5\nshow Dog\nshow DogButton");
            Assert.Contains("anim Search Search true  hud shown", search);
            Assert.Contains("DogButton  image dog_active", search);
            var dog = Where(game, "Dog");
            // dog[4] is the printed y rotation; Bearing gives the heading from the dog to the boar
            // in the same degrees, and 2 degrees either way is allowed.
            Assert.InRange(dog[4] - Bearing(dog, Where(game, "Boar")), -2, 2); // the boar, the nearest
        }

        [Fact]
        public void TheDogFollowsItsPointWaitsForThePlayerAndGivesUpWhenHeIsFar()
        {
            using var game = Hunt();
            var point = Where(game, "DogPoint", "axis Vertical -1\nwait 1\naxis Vertical 0\nwait 1");
            Assert.Equal(new[] { point[0], point[1], point[2] - 1 }, Where(game, "Dog").Take(3)); // a step behind its point
            var waiting = Where(game, "Dog", "key Q\nwait 2");
            Assert.InRange(Apart(waiting, point), 10, 11.5);
            Assert.Equal(waiting, Where(game, "Dog", "wait 1"));
            // Walking back another 1.5 seconds takes the player far enough that the dog gives up:
            // normal animation, HUD hidden, inactive button.
            var far = game.Do("axis Vertical -1\nwait 1.5\naxis Vertical 0\nshow Dog\nshow DogButton");
            Assert.Contains("anim Normal", far);
            Assert.Contains("hud hidden", far);
            Assert.Contains("image dog_inactive", far);
            // Three seconds later the dog is back one unit behind its point, as before the search.
            point = Where(game, "DogPoint", "wait 3");
            Assert.Equal(new[] { point[0], point[1], point[2] - 1 }, Where(game, "Dog").Take(3));
        }

        [Fact]
        public void AWolfWithinReachIsHeldAtBay()
        {
            using var game = Hunt("{\"Rifle_ammo\": 5}");
            // A shot at the wolf's body: it turns on the player.
            game.Do("axis Mouse X 17.45\naxis Mouse Y -0.68\nwait 0.02\naxis Mouse X 0\naxis Mouse Y 0\nwait 0.02\nkey Mouse0");
            var dog = "";
            // Polls in 0.1-second steps, up to 150 of them (15 seconds of game time), and stops as
            // soon as the attack animation shows.
            for (int i = 0; i < 150 && !dog.Contains("anim Attack"); i++) dog = game.Do("wait 0.1\nshow Dog");
            Assert.Contains("anim Attack", dog);
            // The position and rotation taken half a second into the attack must equal those a
            // second later, so the dog holds its ground.
            var held = Where(game, "Dog", "wait 0.5");
            Assert.Equal(held, Where(game, "Dog", "wait 1"));
            Assert.InRange(held[4] - Bearing(held, Where(game, "Wolf")), -1, 1);
        }

        [Fact]
        public void WithNoAnimalsLeftTheDogKeySendsTheDogToTheCar()
        {
            using var game = Hunt();
            // Deactivates each of the scene's seven animals by name, leaving the search no target.
            foreach (var animal in new[] { "Deer", "Deer2", "Boar", "Fox", "Wolf", "Bear", "Lynx" })
                game.Do("call " + animal + " GameObject.SetActive false");
            var car = game.Do("key Q\nwait 2\nshow Dog\nshow DogButton");
            Assert.Contains("Dog  pos (8, 0, -1)", car); // a step behind the car
            Assert.Contains("hud shown", car);
            Assert.Contains("image dog_active", car);
            // A second press of the key sends the dog from the car back to its start, with the HUD
            // and button off again.
            var back = game.Do("key Q\nwait 2\nshow Dog\nshow DogButton");
            Assert.Contains("Dog  pos (1, 0, -3)", back);
            Assert.Contains("hud hidden", back);
            Assert.Contains("image dog_inactive", back);
        }

        [Fact]
        public void TheDogStandsStillUnlessTheGameRuns()
        {
            using var game = Hunt();
            // After a loss the state switch still shows the HUD, but two seconds later the dog has
            // not moved and keeps its normal animation.
            var lost = game.Do("call GameMenu NGameMenu.OnLoss\ncall Dog BHDogControll.SwichState\nwait 2\nshow Dog");
            Assert.Contains("Dog  pos (1, 0, -3)  anim Normal  hud shown", lost);
        }

        // Position and rotation of an object as show prints them after the commands.
        static double[] Where(Game game, string name, string commands = "")
        {
            // The first output line that has a name, two spaces and pos (x, y, z), optionally
            // followed by rot (x, y, z), supplies the numbers; a group that did not match, such as
            // a missing rotation, gives 0, and with no matching line at all every entry is 0.
            var m = Regex.Match(game.Do(commands + "\nshow " + name), @"\n\S+  pos \(([-\d.]+), ([-\d.]+), ([-\d.]+)\)(?:  rot \(([-\d.]+), ([-\d.]+), ([-\d.]+))?");
            return Enumerable.Range(1, 6).Select(i => m.Groups[i].Success ? double.Parse(m.Groups[i].Value, CultureInfo.InvariantCulture) : 0).ToArray();
        }

        /// <summary>
        /// Ground-plane heading in degrees as Atan2(dx, dz), so 0 points along +z and 90 along +x;
        /// from (0, 0, 0) to (1, 0, 1) it gives 45.
        /// </summary>
        static double Bearing(double[] from, double[] to) => Math.Atan2(to[0] - from[0], to[2] - from[2]) * 180 / Math.PI;

        /// <summary>
        /// Horizontal distance ignoring y: from (0, 5, 0) to (3, 0, 4) it is 5.
        /// </summary>
        static double Apart(double[] a, double[] b) => Math.Sqrt((a[0] - b[0]) * (a[0] - b[0]) + (a[2] - b[2]) * (a[2] - b[2]));
    }
}
