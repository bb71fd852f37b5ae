/*
 * Checks the player script through input and physics. Horizontal input outside a small dead zone
 * pushes the body in proportion to the axis and mirrors the sprite. Vertical input jumps only
 * while the player is over a platform, and an airborne player over a slope is pushed by the
 * slope's normal. Space strikes every enemy in reach, and damage leads to a single death. Strike
 * gives the key-down and key-up frames that the attack flag and the strike timing read.
 */
using UnityEngine;
using Xunit;

public class PlayerTest : LevelTest
{
    [Fact]
    public void HoldingLeftPushesThePlayerAndMirrorsIt()
    {
        var player = Level.Player(0, 0, null);
        var body = player.GetComponent<Rigidbody2D>();
        Input.SetAxis("Horizontal", -1);
        Engine.Run(0.1f);
        Assert.Equal(1, player.animator.GetFloat("Speed"));
        // The push is 1.3 per unit of axis divided by mass, added four times over this 0.1 s run;
        // the 0.06 s run below adds it twice.
        Assert.Equal(-1.3f / body.mass * 4, body.velocity.x, 4);
        Assert.True(player.transform.localScale.x < 0);
        // The attack point follows the mirrored scale to the player's left.
        Assert.True(player.attackPoint.position.x < player.transform.position.x);
    }

    [Fact]
    public void AnAxisWithinTheDeadZoneGivesNoForce()
    {
        var player = Level.Player(0, 0, null);
        var body = player.GetComponent<Rigidbody2D>();
        // 0.09 lies inside the dead zone and 0.11 outside it, so the threshold sits between them.
        Input.SetAxis("Horizontal", 0.09f);
        Engine.Run(0.1f);
        Assert.Equal(0, body.velocity.x);
        Input.SetAxis("Horizontal", 0.11f);
        Engine.Run(0.06f);
        Assert.Equal(0.11f * 1.3f / body.mass * 2, body.velocity.x, 4);
    }

    [Fact]
    public void VerticalJumpsFromAPlatformUntilThePlayerLeavesIt()
    {
        var player = Level.Player(0, 0, null);
        var body = player.GetComponent<Rigidbody2D>();
        Level.Box(Level.Thing("Platform", 0, 0, "Platform"), 4, 1.2f, true);
        Input.SetAxis("Vertical", 0.5f);
        Engine.Run(0.04f);
        // An axis of 0.5 times 35, divided by mass: a single push within 0.04 s.
        Assert.Equal(0.5f * 35 / body.mass, body.velocity.y, 4);
        Engine.Run(0.5f);
        var speed = body.velocity.y;
        Assert.True(player.transform.position.y > 1.1f);
        Engine.Run(0.1f);
        // Above 1.1 the player has left the platform, and its vertical speed no longer changes.
        Assert.Equal(speed, body.velocity.y);
    }

    [Fact]
    public void AirborneOverASlopeThePlayerIsPushedAgainstItsNormal()
    {
        var player = Level.Player(0, 0, null);
        var body = player.GetComponent<Rigidbody2D>();
        Level.Box(Level.Thing("SlopeStart", 0, 0, "Slope"), 1, 1, true);
        var slope = Level.Thing("Slope", 0, -1.5f);
        slope.layer = Level.SlopeLayer;
        slope.transform.rotation = Quaternion.Euler(0, 0, 30);
        // The slope box sits 1.5 below the player on the slope layer, so the player is airborne
        // over it when the push is measured.
        Level.Box(slope, 4, 1, false);
        Engine.Run(0.04f);
        // The slope's normal is (-0.5, 0.87).
        Assert.Equal(0.5f * 1.3f / body.mass, body.velocity.x, 4);
        Assert.Equal(0.5f * 1.95f / body.mass, body.velocity.y, 4);
    }

    /// <summary>
    /// Press, a frame, release, another frame: one key-down frame and one key-up frame, which
    /// resets the attack flag.
    /// </summary>
    static void Strike()
    {
        Input.Press("space");
        Engine.Step();
        Input.Release("space");
        Engine.Step();
    }

    [Fact]
    public void SpaceStrikesEachEnemyInReachThroughItsOwnScript()
    {
        Level.Sound();
        var player = Level.Player(0, 0, null);
        var bars = new HealthBar[5];
        for (int kind = 1; kind <= 5; kind++)
            bars[kind - 1] = Level.Enemy(kind, 1.2f, 0).bar;
        // An enemy-layer object with no enemy script must be passed over without spoiling the
        // strike on the others.
        var stranger = Level.Thing("Stranger", 1.2f, 0);
        stranger.layer = Level.EnemyLayer;
        Level.Box(stranger, 1, 1, false);
        Engine.Step();
        Input.Press("space");
        Engine.Step();
        Assert.True(player.animator.GetBool("isAttack"));
        // Both of an enemy's colliders are in reach: 40 each.
        Assert.All(bars, bar => Assert.Equal(20, bar.slider.value));
        Input.Release("space");
        Engine.Step();
        Assert.False(player.animator.GetBool("isAttack"));
    }

    [Fact]
    public void AStrikeWaitsHalfASecondAndForStillKeys()
    {
        Level.Sound();
        Level.Player(0, 0, null);
        var (enemy, bar) = Level.Enemy(1, 1.2f, 0);
        Level.Inspect(enemy.GetComponent<Patrol>(), ("speed", 0f));
        Engine.Step();
        Strike();
        // A second strike 0.3 s later falls inside the half-second wait and does no damage.
        Engine.Run(0.3f);
        Strike();
        Assert.Equal(20, bar.slider.value);
        Input.SetAxis("Horizontal", 1);
        Engine.Run(0.2f);
        // The half second has passed, but the held horizontal axis blocks this strike.
        Strike();
        Assert.Equal(20, bar.slider.value);
        Input.SetAxis("Horizontal", 0);
        Engine.Step();
        // With the axis back at 0 and a frame run, the strike lands and the bar reaches 0.
        Strike();
        Assert.Equal(0, bar.slider.value);
    }

    [Fact]
    public void DamageLowersHealthAndAtZeroThePlayerDies()
    {
        var sound = Level.Sound();
        var manager = Level.Manager();
        var player = Level.Player(0, 0, manager);
        var health = player.GetComponent<CharacterHealth>();
        Engine.Step();
        health.TakeDamage(30);
        Assert.Equal(70, health.healthBar.slider.value);
        health.TakeDamage(70);
        Assert.True(player.animator.GetBool("isDead"));
        Assert.False(player.enabled);
        Assert.True(manager.gameOverUI.activeSelf);
        Assert.Equal(new[] { "gameOver" }, Clips(sound));
        // The body stays simulated for about half a second after death, and physics turns off
        // between 0.46 and 0.52 s.
        Engine.Run(0.46f);
        Assert.True(player.GetComponent<Rigidbody2D>().simulated);
        Engine.Run(0.06f);
        Assert.False(player.GetComponent<Rigidbody2D>().simulated);
    }

    [Fact]
    public void DeathComesOnce()
    {
        var sound = Level.Sound();
        var manager = Level.Manager();
        var health = Level.Player(0, 0, manager).GetComponent<CharacterHealth>();
        Engine.Step();
        health.TakeDamage(100);
        manager.gameOverUI.SetActive(false);
        // A second lethal hit after death neither reopens the hidden game-over UI nor plays the
        // clip again.
        health.TakeDamage(50);
        Assert.False(manager.gameOverUI.activeSelf);
        Assert.Equal(new[] { "gameOver" }, Clips(sound));
    }
}
