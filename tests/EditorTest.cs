/*
 * Checks what the scripts draw for the editor, and the billboard. Each trap detector draws one
 * gizmo ray of a set colour and vector from its detection point. The player and every patrol kind
 * draw a reach shape of radius 0.5 when selected. A billboard takes the main camera's rotation
 * after a frame.
 */
using System;
using System.Linq;
using UnityEngine;
using Xunit;

public class EditorTest : LevelTest
{
    [Fact]
    public void ABillboardTakesTheCameraRotation()
    {
        var camera = Level.Thing("Camera", 0, 0, "MainCamera").AddComponent<Camera>();
        camera.transform.rotation = Quaternion.Euler(20, 30, 10);
        var billboard = Level.Thing("Billboard", 3, 1).AddComponent<Billboard>();
        billboard.mainCamera = camera;
        Engine.Step();
        // Equal forward and up directions fix the whole orientation, so these two checks cover the
        // full rotation.
        Assert.True(billboard.transform.rotation * Vector3.forward == camera.transform.rotation * Vector3.forward);
        Assert.True(billboard.transform.rotation * Vector3.up == camera.transform.rotation * Vector3.up);
    }

    [Theory]
    [InlineData(typeof(FalloffDetection), "green", 200, 0)]
    [InlineData(typeof(FalloffDetection2), "red", -200, 0)]
    [InlineData(typeof(InstantiateArrow), "green", 12, 0)]
    [InlineData(typeof(InstantiateArrow2), "green", -22, 0)]
    [InlineData(typeof(LavaDamage), "green", 16, 0)]
    [InlineData(typeof(SpikeBallDrop), "green", 0, -15)]
    [InlineData(typeof(SpikeDamage), "red", 0, 1)]
    [InlineData(typeof(StandonDetection), "green", 0, 0.5f)]
    public void EachDetectorDrawsItsRay(Type detector, string color, float x, float y)
    {
        var thing = Level.Thing("Detector", 1, 2);
        Level.Inspect(thing.AddComponent(detector), ("detectionPoint", thing.transform));
        Engine.DrawGizmos();
        // Single fails if a detector draws no shape or more than one.
        var ray = Gizmos.Drawings.Single();
        Assert.Equal(color == "green" ? Color.green : Color.red, ray.color);
        Assert.True(ray.origin == new Vector3(1, 2));
        // ray is the offset from the origin, so each case gives the detector's reach and side,
        // such as 200 to the right for FalloffDetection.
        Assert.True(ray.ray == new Vector3(x, y));
    }

    [Fact]
    public void ThePlayerAndThePatrolsDrawTheirReachWhenSelected()
    {
        Level.Sound();
        var player = Level.Player(0, 0, null);
        Engine.DrawGizmos(player.gameObject);
        for (int kind = 1; kind <= 5; kind++)
            Engine.DrawGizmos(Level.Enemy(kind, 5, 0).enemy);
        Assert.Equal(6, Gizmos.Drawings.Count);
        Assert.All(Gizmos.Drawings, d => Assert.Equal(0.5f, d.radius));
        Assert.True(Gizmos.Drawings[0].origin == new Vector3(0.7f, 0));
        // Drawings keep their call order: the player at x 0 draws first, at 0.7, and the fifth
        // enemy at x 5 draws last, at 5.7.
        Assert.True(Gizmos.Drawings[5].origin == new Vector3(5.7f, 0));
    }

    [Fact]
    public void WithNoAttackPointNothingIsDrawn()
    {
        var player = Level.Player(0, 0, null);
        player.attackPoint = null;
        Engine.DrawGizmos(player.gameObject);
        Assert.Empty(Gizmos.Drawings);
    }
}
