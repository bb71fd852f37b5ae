/*
 * Checks coin pickup: a coin the player enters is destroyed, raises the shared label to "x1" and
 * then "x2", and plays the "coin" clip. A crate overlapping a coin leaves the coin, the label and
 * the sound untouched.
 */
using UnityEngine;
using Xunit;

public class CoinTest : LevelTest
{
    [Fact]
    public void ThePlayerCollectsEachCoinItEnters()
    {
        var sound = Level.Sound();
        var player = Level.Player(0, 0, null).gameObject;
        var label = Level.Label("CoinLabel");
        var first = Level.Coin(0.5f, 0, player, label);
        var second = Level.Coin(3, 0, player, label);
        Engine.Step();
        Assert.Equal("x1", label.text);
        // A destroyed object compares equal to null, so this shows that the first coin, which
        // overlaps the player from the start, is gone.
        Assert.True(first == null);

        player.transform.position = new Vector3(3, 0);
        Engine.Step();
        Assert.Equal("x2", label.text);
        Assert.True(second == null);
        Assert.Equal(new[] { "coin", "coin" }, Clips(sound));
    }

    [Fact]
    public void AnythingElseEnteringLeavesTheCoin()
    {
        var sound = Level.Sound();
        var player = Level.Player(10, 0, null).gameObject;
        var label = Level.Label("CoinLabel");
        var coin = Level.Coin(0, 0, player, label);
        Level.Box(Level.Thing("Crate", 0, 0), 1, 1, false);
        Engine.Run(0.1f);
        Assert.True(coin != null);
        Assert.Null(label.text);
        Assert.Empty(Clips(sound));
    }
}
