/*
 * Sets up the level, schedules inputs as (time, action) pairs, and after every Engine.Step until
 * Time.time reaches 12 s prints each named watch whose value changed and each clip newly added to
 * the sound source's record. An input fires only in a frame whose Time.time lies within 0.001 s of
 * its scheduled time. The seen table holds the last printed value of each watch.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

// Does the engine's part: builds one level, as a loaded scene would hold it, and plays a scripted run
// through the stand-in's frame loop, printing what the scripts' own state shows.
Engine.Scenes.Add("Level1");
var sound = Level.Sound();
var manager = Level.Manager();
var player = Level.Player(0, 0, manager);
var platform = Level.Thing("Platform", 10, 0, "Platform");
// Layer 2 is outside Physics2D.Raycast's default mask, so default raycasts miss the platform,
// while its trigger still counts in the trigger checks.
platform.layer = Level.IgnoreRaycastLayer;
Level.Box(platform, 24, 1.2f, true);
var label = Level.Label("CoinLabel");
Level.Coin(2, 0, player.gameObject, label);
Level.Coin(4, 0, player.gameObject, label);
Level.Spikes(6, -0.6f, player.gameObject);
var (enemy, enemyHealth) = Level.Enemy(1, 13, 0);
Level.Inspect(enemy.GetComponent<Patrol>(), ("speed", 0.5f));
Level.Marker(17, 1.5f);
Level.Marker(4, 1.5f);
Level.Flag(20, 0, manager);

var inputs = new List<(float at, Action act)>
{
    (0f, () => Input.SetAxis("Horizontal", 1)),
    (0.4f, () => Input.SetAxis("Horizontal", 0)),
    (3.2f, () => Input.SetAxis("Horizontal", -1)),
    (3.6f, () => Input.SetAxis("Horizontal", 1)),
    (3.62f, () => Input.SetAxis("Horizontal", 0)),
    (9f, () => Input.SetAxis("Horizontal", 1)),
};
// Five strikes, at 6, 6.6, 7.2, 7.8 and 8.4 s, each with space released 0.1 s later.
for (var strike = 6f; strike < 8.5f; strike += 0.6f)
{
    inputs.Add((strike, () => Input.Press("space")));
    inputs.Add((strike + 0.1f, () => Input.Release("space")));
}

var playerHealth = player.GetComponent<CharacterHealth>().healthBar;
var watches = new Dictionary<string, Func<object>>
{
    ["coin label"] = () => label.text,
    ["player health"] = () => playerHealth.slider.value,
    ["enemy health"] = () => enemyHealth.slider.value,
    ["enemy health bar shown"] = () => enemyHealth.gameObject.activeSelf,
    ["enemy attacks"] = () => enemy.GetComponent<Animator>().Triggers.Count,
    ["enemy dead"] = () => enemy.GetComponent<Animator>().GetBool("isDead"),
    ["enemy active"] = () => enemy.activeSelf,
    ["game-over panel shown"] = () => manager.gameOverUI.activeSelf,
    ["win panel shown"] = () => manager.winUI.activeSelf,
    ["player active"] = () => player.gameObject.activeSelf,
};
var seen = watches.ToDictionary(w => w.Key, w => w.Value());
var clipsHeard = 0;

while (Time.time < 12f)
{
    foreach (var input in inputs.Where(i => Math.Abs(i.at - Time.time) < 0.001f))
        input.act();
    Engine.Step();
    // Equals compares the boxed values by content, where == on object would compare references.
    foreach (var (what, read) in watches)
        if (!Equals(read(), seen[what]))
            Console.WriteLine($"{Time.time,6:F2} s  {what}: {seen[what] = read()}");
    foreach (var clip in sound.SFX.Played.Skip(clipsHeard))
        Console.WriteLine($"{Time.time,6:F2} s  clip played: {clip.name}");
    clipsHeard = sound.SFX.Played.Count;
}
