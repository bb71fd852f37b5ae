using System.Linq;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Each test starts from an empty engine and builds only the parts its job needs.</summary>
public abstract class LevelTest
{
    protected LevelTest() => Engine.Reset();

    protected static string[] Clips(SoundEffectsManager sound) => sound.SFX.Played.Select(c => c.name).ToArray();
}
