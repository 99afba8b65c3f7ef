using System;
using System.Globalization;
using UnityEngine;

/// <summary>
/// Does the engine's part: builds what a scene would hold, plays frames, feeds what the rest of
/// the game would (RPM, contacts, the selected level) and prints what the scripts set.
/// </summary>
public static class Program
{
    public static void Main()
    {
        CultureInfo.CurrentCulture = CultureInfo.InvariantCulture;
        EngineSounds();
    }

    /// <summary>
    /// A truck with the four engine sound scripts, fed a rising and falling RPM.
    /// </summary>
    private static void EngineSounds()
    {
        GameObject truck = new GameObject("Truck");
        AnimationCurve volumeCurve = new AnimationCurve(new Keyframe(0f, 1f), new Keyframe(1f, 0f));
        AnimationCurve pitchCurve = new AnimationCurve(new Keyframe(0f, 1f), new Keyframe(1f, 1.5f));

        Engine engine = truck.AddComponent<Engine>();
        engine.clipsLoad = Clips("1000", "3000", "5000");
        engine.lowerLoad = truck.AddComponent<AudioSource>();
        engine.higherLoad = truck.AddComponent<AudioSource>();
        engine.SetMaxRPM(6000f);

        Engine1 engine1 = truck.AddComponent<Engine1>();
        engine1.clipsLoad = Clips("1000", "3000", "5000");
        engine1.source1 = truck.AddComponent<AudioSource>();
        engine1.source2 = truck.AddComponent<AudioSource>();
        engine1.volumeCurve = volumeCurve;
        engine1.pitchCurve = pitchCurve;

        Engine2 engine2 = truck.AddComponent<Engine2>();
        engine2.clipsLoad = Clips("1000", "2000", "3000", "4000", "5000");
        engine2.source0 = truck.AddComponent<AudioSource>();
        engine2.source1 = truck.AddComponent<AudioSource>();
        engine2.volumeCurve = volumeCurve;
        engine2.pitchCurve = pitchCurve;

        Engine3 engine3 = truck.AddComponent<Engine3>();
        engine3.idle = truck.AddComponent<AudioSource>();
        engine3.rpmLow = truck.AddComponent<AudioSource>();
        engine3.rpmMid = truck.AddComponent<AudioSource>();
        engine3.rpmHigh = truck.AddComponent<AudioSource>();

        // A first long frame: the engine has been running 500 s, so Engine1 to Engine3 follow the
        // RPM without lag from here on.
        EngineLoop.Frame(500f);
        foreach (float rpm in new[] { 800f, 1500f, 2500f, 3500f, 4500f, 5500f, 6500f, 4000f, 2000f, -1500f, 600f })
        {
            EventManager.FireSetRPM(new EngineStatus { rpm = rpm, isThrottleDown = rpm != 4000f && rpm != 2000f });
            EngineLoop.Frame(0.1f);
            EngineLoop.Frame(0.1f);
            Console.WriteLine("RPM {0}", rpm);
            Console.WriteLine("  Engine   lower {0} | higher {1}", Describe(engine.lowerLoad), Describe(engine.higherLoad));
            Console.WriteLine("  Engine1  source1 {0} | source2 {1}", Describe(engine1.source1), Describe(engine1.source2));
            Console.WriteLine("  Engine2  source0 {0} | source1 {1}", Describe(engine2.source0), Describe(engine2.source1));
            Console.WriteLine("  Engine3  idle {0:F0}, low {1:F0}, mid {2:F0}, high {3:F0}",
                engine3.idle.volume, engine3.rpmLow.volume, engine3.rpmMid.volume, engine3.rpmHigh.volume);
        }
        EngineLoop.Unload();
    }

    private static AudioClip[] Clips(params string[] names)
    {
        return Array.ConvertAll(names, name => new AudioClip { name = name });
    }

    private static string Describe(AudioSource source)
    {
        return string.Format("{0} vol {1:F2} pitch {2:F2} {3}", source.clip ? source.clip.name : "-",
            source.volume, source.pitch, source.isPlaying ? "playing " + source.time.ToString("F1") + " s" : "stopped");
    }
}
