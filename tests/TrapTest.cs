/*
 * Drives the traps against a player built by the shared level helpers. Arrow traps clone an
 * inactive arrow at their spawn point on a fixed interval while the player is on their ray, and
 * arrows hurt the player they enter but pass through other triggers. Spikes and lava hurt the
 * player they detect, and a spike ball drops once and is destroyed five seconds later. Falling off
 * kills once, and a bridge the player stands on falls and is destroyed two seconds later.
 */
using System;
using System.Linq;
using UnityEngine;
using Xunit;

public class TrapTest : LevelTest
{
    /// <summary>An arrow on the Ignore Raycast layer, so that it hides no one from a trap's ray.</summary>
    static GameObject Arrow(float x, float y, Transform target, GameObject player)
    {
        var arrow = Level.Thing("Arrow", x, y);
        arrow.layer = Level.IgnoreRaycastLayer;
        Level.Box(arrow, 0.5f, 0.1f, true);
        arrow.AddComponent<ArrowPath>().target = target;
        arrow.AddComponent<ArrowDamage>().character = player;
        return arrow;
    }

    static float Health(NewBehaviourScript player) => player.GetComponent<CharacterHealth>().healthBar.slider.value;

    [Theory]
    [InlineData(typeof(InstantiateArrow), 11f, 0.8f)]
    [InlineData(typeof(InstantiateArrow2), -21f, 0.5f)]
    public void AnArrowTrapShootsWhileThePlayerIsOnItsRay(Type trap, float playerX, float interval)
    {
        // Each player x lies just inside its trap's ray: 11 within 12 to the right, or -21 within
        // 22 to the left.
        var player = Level.Player(playerX, 0, null);
        var arrow = Arrow(0, 0, Level.Thing("Sky", 0, 100).transform, player.gameObject);
        // The template is parked at speed 0 and kept inactive, while the clones must come out
        // active.
        arrow.GetComponent<ArrowPath>().speed = 0;
        arrow.SetActive(false);
        var spawn = Level.Thing("Spawn", 0, 3).transform;
        var trapObject = Level.Thing("ArrowTrap", 0, 0);
        Level.Inspect(trapObject.AddComponent(trap), ("detectionPoint", trapObject.transform), ("instantiatePoint", spawn), ("arrow", arrow));
        GameObject[] Arrows() => Engine.Objects.Where(o => o.name == "Arrow(Clone)").ToArray();

        Engine.Run(interval - 0.02f);
        Assert.Empty(Arrows());
        Engine.Run(0.06f);
        Assert.True(Arrows().Single().activeSelf);
        Assert.True(Arrows().Single().transform.position == spawn.position);
        // Each period runs a frame over the interval: the timer drops its overshoot.
        Engine.Run(interval * 2 + 0.04f);
        Assert.Equal(3, Arrows().Length);
        // At 1.2 times its x, 13.2 or -25.2, the player is beyond the ray, so no further clone
        // appears.
        player.transform.position = new Vector3(playerX * 1.2f, 0);
        Engine.Run(interval * 2);
        Assert.Equal(3, Arrows().Length);
    }

    [Fact]
    public void AnArrowHurtsThePlayerItEntersAndFliesThroughOtherTriggers()
    {
        var player = Level.Player(5, 0, null);
        var hit = Arrow(0, 0, Level.Thing("Wall", 10, 0).transform, player.gameObject);
        var miss = Arrow(0, 3, Level.Thing("Target", 6, 3).transform, player.gameObject);
        // This trigger box lies on the upper arrow's path, and the arrow must fly through it.
        Level.Box(Level.Thing("Coin", 2, 3), 0.5f, 0.5f, true);
        Engine.Run(1f);
        Assert.True(hit == null);
        // The lower arrow meets the player at x 5 on its way to the wall; it is destroyed on entry
        // and takes 10.
        Assert.Equal(90, Health(player));
        Assert.True(miss != null);
        Engine.Run(0.3f);
        // The upper arrow misses the player and is gone by 1.3 s, without touching health.
        Assert.True(miss == null);
        Assert.Equal(90, Health(player));
    }

    [Fact]
    public void SpikesHurtThePlayerAboveThemEveryFifthOfASecond()
    {
        var player = Level.Player(0, 0, null);
        Level.Spikes(0, -0.6f, player.gameObject);
        Engine.Run(0.5f);
        Assert.Equal(60, Health(player));
        player.transform.position = new Vector3(0, 1.2f);
        // At y 1.2 the player is out of the spikes' detection and loses nothing more.
        Engine.Run(0.5f);
        Assert.Equal(60, Health(player));
    }

    static (SpikeBallDrop drop, GameObject ball) SpikeBall(NewBehaviourScript player)
    {
        // The trap at y 10 detects from its own position, with the player below it at the origin
        // and the hidden ball above it at 12.
        var drop = Level.Thing("SpikeBallTrap", 0, 10).AddComponent<SpikeBallDrop>();
        drop.detectionPoint = drop.transform;
        drop.character = player.gameObject;
        drop.spikeBall = Level.Thing("SpikeBall", 0, 12);
        drop.spikeBall.AddComponent<Rigidbody2D>();
        Level.Box(drop.spikeBall, 0.5f, 0.5f, true);
        drop.spikeBall.AddComponent<SpikeBallDamage>().character = player.gameObject;
        drop.spikeBall.SetActive(false);
        return (drop, drop.spikeBall);
    }

    [Fact]
    public void ASpikeBallDropsOnThePlayerBelowAndIsGoneFiveSecondsLater()
    {
        var player = Level.Player(0, 0, null);
        var (_, ball) = SpikeBall(player);
        Engine.Step();
        Assert.True(ball.activeSelf);
        Engine.Run(2f);
        Assert.Equal(70, Health(player));
        // The ball still exists just under five seconds after the drop and is destroyed by the
        // five-second mark.
        Engine.Run(2.96f);
        Assert.True(ball != null);
        Engine.Run(0.04f);
        Assert.True(ball == null);
    }

    [Fact]
    public void ASpikeBallHurtsOnceAndDropsOnce()
    {
        var player = Level.Player(0, 0, null);
        var (_, ball) = SpikeBall(player);
        Engine.Run(2f);
        // Putting the player on the ball after its hit adds no damage, and returning under the
        // trap once the ball is gone drops nothing new, so health stays at 70.
        player.transform.position = ball.transform.position;
        Engine.Run(4f);
        Assert.True(ball == null);
        player.transform.position = new Vector3(0, 0);
        Engine.Run(1f);
        Assert.Equal(70, Health(player));
    }

    [Fact]
    public void EachLavaRayThatFindsThePlayerBurnsIt()
    {
        Level.Sound();
        // A manager is passed because this burn kills, and death shows the manager's game-over UI.
        var player = Level.Player(3, 0, Level.Manager());
        var lava = Level.Thing("Lava", 0, 0).AddComponent<LavaDamage>();
        lava.character = player.gameObject;
        lava.detectionPoint = lava.transform;
        lava.detectionPoint2 = Level.Thing("LavaEnd", 10, 0).transform;
        Engine.Run(0.2f);
        Assert.Equal(100, Health(player));
        Engine.Run(0.04f);
        // Health holds at 100 through 0.2 s and is empty by 0.24 s.
        Assert.Equal(0, Health(player));
    }

    [Theory]
    [InlineData(typeof(FalloffDetection), 150f)]
    [InlineData(typeof(FalloffDetection2), -150f)]
    public void FallingOffKillsThePlayerOnce(Type detector, float playerX)
    {
        var sound = Level.Sound();
        var manager = Level.Manager();
        var player = Level.Player(playerX, 0, manager);
        var edge = Level.Thing("Falloff", 0, 0);
        Level.Inspect(edge.AddComponent(detector), ("detectionPoint", edge.transform), ("character", player.gameObject));
        Engine.Run(0.5f);
        // Half a second of detection yields one death: health 0, the dead flag, game over and a
        // single clip.
        Assert.Equal(0, Health(player));
        Assert.True(player.animator.GetBool("isDead"));
        Assert.True(manager.gameOverUI.activeSelf);
        Assert.Equal(new[] { "gameOver" }, Clips(sound));
    }

    [Fact]
    public void ABridgeFallsUnderThePlayerAndIsGoneTwoSecondsAfter()
    {
        var player = Level.Player(0, 0, null);
        player.GetComponent<Rigidbody2D>().gravityScale = 1;
        var bridge = Level.Thing("Bridge", 0, -1.1f);
        bridge.AddComponent<Rigidbody2D>().bodyType = RigidbodyType2D.Static;
        Level.Box(bridge, 4, 0.5f, false);
        // The stand-on detector lies between the player and the bridge, so the first step finds
        // the player and makes the bridge dynamic.
        var standOn = Level.Thing("StandOn", 0, -0.8f).AddComponent<StandonDetection>();
        standOn.detectionPoint = standOn.transform;
        standOn.bridge = bridge;
        Engine.Step();
        Assert.Equal(RigidbodyType2D.Dynamic, bridge.GetComponent<Rigidbody2D>().bodyType);
        Engine.Run(1.96f);
        Assert.True(bridge.transform.position.y < -10);
        Engine.Run(0.04f);
        Assert.True(bridge == null);
    }
}
