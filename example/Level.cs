using System;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Builds the parts of a level in code, wired as the inspector wires them in a scene.
/// </summary>
public static class Level
{
    public const int IgnoreRaycastLayer = 2, PlayerLayer = 8, EnemyLayer = 9, SlopeLayer = 10;

    public static GameObject Thing(string name, float x, float y, string tag = "Untagged", Transform parent = null)
    {
        var thing = new GameObject(name) { tag = tag };
        thing.transform.parent = parent;
        thing.transform.localPosition = new Vector3(x, y);
        return thing;
    }

    public static BoxCollider2D Box(GameObject thing, float width, float height, bool isTrigger)
    {
        var box = thing.AddComponent<BoxCollider2D>();
        box.size = new Vector2(width, height);
        box.isTrigger = isTrigger;
        return box;
    }

    /// <summary>Sets serialized fields by name, as the inspector does.</summary>
    public static Component Inspect(Component component, params (string field, object value)[] values)
    {
        foreach (var (field, value) in values)
            component.GetType().GetField(field).SetValue(component, value);
        return component;
    }

    /// <summary>The object tagged "SFX" with its AudioSource and named clips.</summary>
    public static SoundEffectsManager Sound()
    {
        var sfx = Thing("SoundEffects", 0, 0, "SFX");
        var sound = sfx.AddComponent<SoundEffectsManager>();
        sound.SFX = sfx.AddComponent<AudioSource>();
        sound.coinCollection = new AudioClip("coin");
        sound.monsterHurt = new AudioClip("monsterHurt");
        sound.teleport = new AudioClip("teleport");
        sound.gameOver = new AudioClip("gameOver");
        sound.win = new AudioClip("win");
        return sound;
    }

    public static GameObject Panel(string name)
    {
        var panel = Thing(name, 0, 0);
        panel.SetActive(false);
        return panel;
    }

    /// <summary>The GameManager with its panels, and the SceneController it hands scene loads to.</summary>
    public static GameManager Manager()
    {
        var manager = Thing("GameManager", 0, 0).AddComponent<GameManager>();
        manager.gameOverUI = Panel("GameOverPanel");
        manager.winUI = Panel("WinPanel");
        manager.helpUI = Panel("HelpPanel");
        manager.sceneManager = Thing("SceneController", 0, 0);
        manager.sceneManager.AddComponent<SceneController>();
        return manager;
    }

    public static HealthBar Bar(string name, Transform parent)
    {
        var bar = Thing(name, 0, 1, parent: parent).AddComponent<HealthBar>();
        bar.slider = bar.gameObject.AddComponent<Slider>();
        return bar;
    }

    /// <summary>
    /// The player, with its attack point and ground check as children. Nothing holds it up in the
    /// stand-in, which has no collision response, so it has no gravity; its mass makes an arrow key
    /// speed it up at walking pace.
    /// </summary>
    public static NewBehaviourScript Player(float x, float y, GameManager manager)
    {
        var player = Thing("Player", x, y, "Player");
        player.layer = PlayerLayer;
        var body = player.AddComponent<Rigidbody2D>();
        body.gravityScale = 0;
        body.mass = 10;
        Box(player, 1, 1, false);
        var animator = player.AddComponent<Animator>();
        var controller = player.AddComponent<NewBehaviourScript>();
        controller.animator = animator;
        controller.attackPoint = Thing("AttackPoint", 0.7f, 0, parent: player.transform).transform;
        controller.groundCheck = Thing("GroundCheck", 0, -0.6f, parent: player.transform).transform;
        controller.enemyLayers = 1 << EnemyLayer;
        controller.slopeLayer = 1 << SlopeLayer;
        var health = player.AddComponent<CharacterHealth>();
        health.player = player;
        health.animator = animator;
        health.gameManager = manager;
        health.healthBar = Bar("PlayerHealthBar", player.transform);
        if (manager != null)
            manager.character = player;
        return controller;
    }

    /// <summary>
    /// Enemy kind 1 to 5: EnemyN and PatrolN, a body and a trigger collider, its health bar (hidden),
    /// attack point and ground detection as children. It walks at speed 1 × 3 units/s.
    /// </summary>
    public static (GameObject enemy, HealthBar bar) Enemy(int kind, float x, float y)
    {
        var enemy = Thing("Enemy" + kind, x, y, "Enemy" + kind);
        enemy.layer = EnemyLayer;
        enemy.AddComponent<Rigidbody2D>().bodyType = RigidbodyType2D.Kinematic;
        Box(enemy, 1, 1, false);
        Box(enemy, 3, 1, true);
        var animator = enemy.AddComponent<Animator>();
        var bar = Bar("EnemyHealthBar", enemy.transform);
        bar.gameObject.SetActive(false);
        var suffix = kind == 1 ? "" : kind.ToString();
        Inspect(enemy.AddComponent(Script("Enemy" + suffix)),
            ("animator", animator), ("healthBar", bar), ("enemyHealthBar", bar.gameObject));
        Inspect(enemy.AddComponent(Script("Patrol" + suffix)),
            ("speed", 1f), ("animator", animator), ("playerLayers", (LayerMask)(1 << PlayerLayer)),
            ("groundDetection", Thing("GroundDetection", 2, -0.6f, parent: enemy.transform).transform),
            ("attackPoint", Thing("AttackPoint", 0.7f, 0, parent: enemy.transform).transform));
        return (enemy, bar);
    }

    static Type Script(string name) => typeof(Enemy).Assembly.GetType(name);

    /// <summary>An "Invisible" marker that turns an enemy whose ground detection passes under it.</summary>
    public static GameObject Marker(float x, float y)
    {
        var marker = Thing("Invisible", x, y, "Invisible");
        Box(marker, 0.2f, 1, false);
        return marker;
    }

    public static CollectCoin Coin(float x, float y, GameObject player, TextMeshProUGUI label)
    {
        var coin = Thing("Coin", x, y);
        Box(coin, 0.5f, 0.5f, true);
        var collect = coin.AddComponent<CollectCoin>();
        collect.character = player;
        collect.amount = label;
        return collect;
    }

    public static TextMeshProUGUI Label(string name) => Thing(name, 0, 0).AddComponent<TextMeshProUGUI>();

    public static SpikeDamage Spikes(float x, float y, GameObject player)
    {
        var spikes = Thing("Spikes", x, y).AddComponent<SpikeDamage>();
        spikes.detectionPoint = spikes.transform;
        spikes.character = player;
        return spikes;
    }

    public static Victory Flag(float x, float y, GameManager manager)
    {
        var flag = Thing("VictoryFlag", x, y);
        Box(flag, 0.5f, 2, true);
        var victory = flag.AddComponent<Victory>();
        victory.gameManager = manager.gameObject;
        return victory;
    }
}
