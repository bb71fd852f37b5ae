/*
 * Runs each of the five patrol scripts through the same enemy scenarios. An enemy struck by the
 * player loses health with a hurt clip per hit and dies at zero, which turns off its patrol and
 * physics before its bar and then the enemy itself are hidden. It halts to attack a player who
 * stays in range and walks on about a second after they leave. A player who leaves early never
 * halts it.
 */
using System;
using UnityEngine;
using Xunit;

public class EnemyTest : LevelTest
{
    public static TheoryData<int, Type> Kinds => new TheoryData<int, Type>
    {
        { 1, typeof(Patrol) }, { 2, typeof(Patrol2) }, { 3, typeof(Patrol3) }, { 4, typeof(Patrol4) }, { 5, typeof(Patrol5) }
    };

    [Theory, MemberData(nameof(Kinds))]
    public void AnEnemyShowsEachHitAndDiesAtZero(int kind, Type patrol)
    {
        var sound = Level.Sound();
        var player = Level.Player(-1.2f, 0, null);
        var (enemy, bar) = Level.Enemy(kind, 0, 0);
        // Speed 0 keeps the enemy in place, so the player at -1.2 stays in reach for both strikes.
        Level.Inspect(enemy.GetComponent(patrol), ("speed", 0f));
        Engine.Step();
        Input.Press("space");
        Engine.Run(1f);
        // One strike lands on both of the enemy's colliders, and the two 40-point hits take 100
        // down to 20, hence the two hurt clips.
        Assert.Equal(20, bar.slider.value);
        Assert.Equal(new[] { "monsterHurt", "monsterHurt" }, Clips(sound));
        Assert.True(bar.gameObject.activeSelf);

        Input.Press("space");
        Engine.Step();
        Assert.True(enemy.GetComponent<Animator>().GetBool("isDead"));
        Assert.False(((Behaviour)enemy.GetComponent(patrol)).enabled);
        Assert.False(enemy.GetComponent<Rigidbody2D>().simulated);
        // The bar is hidden between 2.9 and 3.1 s after death, and the enemy itself only within
        // the following 2 s.
        Engine.Run(2.9f);
        Assert.True(bar.gameObject.activeSelf);
        Engine.Run(0.2f);
        Assert.False(bar.gameObject.activeSelf);
        Assert.True(enemy.activeSelf);
        Engine.Run(2f);
        Assert.False(enemy.activeSelf);
    }

    [Theory, MemberData(nameof(Kinds))]
    public void AnEnemyPatrolsHaltsToAttackAndWalksOn(int kind, Type patrol)
    {
        Level.Sound();
        var player = Level.Player(-1.5f, 0, null);
        var health = player.GetComponent<CharacterHealth>().healthBar.slider;
        var (enemy, _) = Level.Enemy(kind, 0, 0);
        Level.Inspect(enemy.GetComponent(patrol), ("speed", 0.3f));
        Level.Marker(3.5f, 1.5f);
        var animator = enemy.GetComponent<Animator>();
        Engine.Run(1f);
        Assert.Equal(0.9f, enemy.transform.position.x, 2);
        // Only kind 5 has entered its walk state this early.
        Assert.Equal(kind == 5 ? "Enemy5_Walk" : null, animator.State);

        Engine.Run(2.5f);
        Assert.True(enemy.transform.position.x < 0);
        Assert.Equal(100, health.value);
        Engine.Run(0.3f);
        var halted = enemy.transform.position;
        // Within 0.3 s the enemy halts and lands its first 10-point hit; the next second adds two
        // more, taking health from 90 to 70.
        Assert.Equal(90, health.value);
        Engine.Run(1f);
        Assert.True(enemy.transform.position == halted);
        Assert.Equal(70, health.value);

        player.transform.position = new Vector3(-10, 0);
        Engine.Run(0.98f);
        Assert.True(enemy.transform.position == halted);
        // After the player leaves, the halt holds for at least 0.98 s before walking resumes.
        Engine.Run(0.06f);
        Assert.Equal($"Enemy{kind}_Walk", animator.State);
        Engine.Run(0.1f);
        Assert.True(enemy.transform.position.x < halted.x);
    }

    [Fact]
    public void APlayerWhoLeavesBeforeRequiredTimeNeverHaltsIt()
    {
        Level.Sound();
        var player = Level.Player(2, 0, null);
        var (enemy, _) = Level.Enemy(1, 0, 0);
        Level.Inspect(enemy.GetComponent<Patrol>(), ("speed", 0.1f));
        Engine.Run(0.9f);
        player.transform.position = new Vector3(-10, 0);
        Engine.Run(2f);
        // Still moving at speed 0.1, the enemy never halted, and no animator trigger was ever set.
        Assert.Equal(0.87f, enemy.transform.position.x, 2);
        Assert.Empty(enemy.GetComponent<Animator>().Triggers);
    }
}
