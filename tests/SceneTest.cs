/*
 * Checks scene changes and the scene-level scripts against three scenes registered in build order:
 * MainMenu at 0, Level1 at 1 and Level2 at 2. Teleports load the next or the previous scene and
 * destroy the old scene's objects, and going back from the first scene only writes an error. The
 * flag wins once, and the menu buttons toggle help, reload the scene, load the menu and quit. One
 * sound manager lasts across scene loads, while later copies are destroyed.
 */
using System;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

public class SceneTest : LevelTest
{
    public SceneTest() => Engine.Scenes.AddRange(new[] { "MainMenu", "Level1", "Level2" });

    [Theory]
    [InlineData(typeof(Teleport), 2)]
    [InlineData(typeof(Teleport2), 0)]
    public void ATeleportPlaysItsClipAndLoadsTheNeighbouringScene(Type teleport, int scene)
    {
        // Starting in Level1 gives each teleport a neighbouring scene on its side.
        SceneManager.LoadScene(1);
        Engine.Step();
        var sound = Level.Sound();
        var manager = Level.Manager();
        var player = Level.Player(5, 0, manager);
        var portal = Level.Thing("Teleport", 0, 0);
        Level.Box(portal, 1, 2, true);
        Level.Inspect(portal.AddComponent(teleport), ("sceneManager", manager.sceneManager));
        Engine.Step();
        Assert.Equal(1, SceneManager.GetActiveScene().buildIndex);
        player.transform.position = new Vector3(0, 0);
        // The player at x 5 stayed outside the portal on the first step; moving it in starts the
        // load, which destroys the player with the old scene.
        Engine.Step();
        Assert.Equal(scene, SceneManager.GetActiveScene().buildIndex);
        Assert.Equal(new[] { "teleport" }, Clips(sound));
        Assert.True(player == null);
    }

    [Fact]
    public void PreviousSceneAtTheFirstLoadsNothingAndWritesAnError()
    {
        Level.Sound();
        var controller = Level.Manager().sceneManager;
        controller.GetComponent<SceneController>().PreviousScene();
        Engine.Step();
        Assert.Equal(0, SceneManager.GetActiveScene().buildIndex);
        Assert.True(controller != null);
        Assert.Single(Engine.Errors);
    }

    [Fact]
    public void ReachingTheFlagWinsOnce()
    {
        var sound = Level.Sound();
        var manager = Level.Manager();
        var player = Level.Player(0, 0, manager);
        Level.Flag(0, 0, manager);
        Engine.Step();
        Assert.True(manager.winUI.activeSelf);
        Assert.False(player.gameObject.activeSelf);
        Assert.Equal(new[] { "win" }, Clips(sound));

        player.transform.position = new Vector3(5, 0);
        player.gameObject.SetActive(true);
        // The player leaves the flag and then enters again, and this second entry neither
        // deactivates it nor plays the clip again.
        Engine.Step();
        player.transform.position = new Vector3(0, 0);
        Engine.Step();
        Assert.True(player.gameObject.activeSelf);
        Assert.Equal(new[] { "win" }, Clips(sound));
    }

    [Fact]
    public void TheMenuButtonsShowHelpAndLoadScenes()
    {
        SceneManager.LoadScene(1);
        Engine.Step();
        Level.Sound();
        var manager = Level.Manager();
        manager.Help();
        Assert.True(manager.helpUI.activeSelf);
        manager.Close();
        Assert.False(manager.helpUI.activeSelf);

        manager.Restart();
        Engine.Step();
        // Restart reloads the active Level1, so the manager built before it is destroyed and a new
        // one is needed.
        Assert.True(manager == null);
        Assert.Equal("Level1", SceneManager.GetActiveScene().name);
        manager = Level.Manager();
        manager.MainMenu();
        Engine.Step();
        Assert.Equal("MainMenu", SceneManager.GetActiveScene().name);

        Level.Manager().Quit();
        Engine.Run(1);
        Assert.True(Application.QuitRequested);
        Assert.Equal(0.06f, Time.time, 4);
    }

    [Fact]
    public void OneSoundManagerLastsAcrossScenes()
    {
        var first = Level.Sound();
        Engine.Step();
        SceneManager.LoadScene(1);
        Engine.Step();
        var second = Level.Sound();
        Engine.Step();
        Assert.True(first != null);
        // The copy made after the load is destroyed, while the first manager, kept across the
        // load, still plays.
        Assert.True(second == null);
        Assert.Same(first, SoundEffectsManager.instance);
        first.PlaySFX(first.win);
        Assert.Equal(new[] { "win" }, Clips(first));
    }
}
