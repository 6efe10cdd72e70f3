/*
 * Checks that the Coins label shows the money saved in prefs, follows a static SetMoney call, and
 * still shows the new amount after a restart on the same prefs file.
 */
using Xunit;

namespace Tests
{
    public class CoinLabelTests
    {
        [Fact]
        public void CoinLabelShowsSavedMoneyAndFollowsChanges()
        {
            using var game = new Game(prefs: "{\"Money\": 250}");
            Assert.Contains("Coins  text \"250\"", game.Do("show Coins"));
            game.Static("BHGameSetting", "SetMoney", 400);
            Assert.Contains("Coins  text \"400\"", game.Do("show Coins"));
            using var again = game.Restart();
            Assert.Contains("Coins  text \"400\"", again.Do("show Coins"));
        }
    }
}
