// The setup that the tests share: the engine's state is static, so each test starts afresh, one at
// a time, with the scenes registered and the console's lines kept.
using System;
using System.IO;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public abstract class Stage
{
    protected readonly StringWriter log = new StringWriter();

    protected Stage()
    {
        Host.Reset();
        Scenes.Register();
        Console.SetOut(log);
        ScoreSystem.NpcSlayed = 0;
        ScoreSystem.Collected = 0;
    }

    // Holds the keys for that many frames; the next call holds its own.
    protected static void Run(int frames, params KeyCode[] keys)
    {
        Host.Hold(keys);
        for (int i = 0; i < frames; i++)
        {
            Host.Frame();
        }
    }

    protected static bool RunUntil(Func<bool> done, int most)
    {
        for (int i = 0; i < most && !done(); i++)
        {
            Run(1);
        }
        return done();
    }

    protected static GameObject Player() => Scenes.Player(Scenes.Camera());

    protected static float Bar(GameObject player) => player.GetComponent<PlayerHealth>().healthBar.slider.value;
}
