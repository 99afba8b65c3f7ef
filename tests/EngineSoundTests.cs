/*
 * Each test adds one engine-sound component to a shared truck, gives it clips named by RPM and its
 * audio sources, fires one SetRPM event and advances frames of 0.1 s, then reads each source's
 * clip, volume, pitch, play state and time. A new test instance brings a new truck, and SceneTest
 * unloads the scene after each test.
 */
using System;
using UnityEngine;
using Xunit;

/// <summary>
/// Jobs 1 to 4: the engine sounds follow the RPM that EventManager.OnSetRPM brings, frame by frame.
/// </summary>
public class EngineSoundTests : SceneTest
{
    private readonly GameObject truck = new GameObject("Truck");
    /// <summary>
    /// Volume falls from 1 to 0 and pitch rises from 1 to 1.5 across keys 0 to 1; the Engine1 and
    /// Engine2 tests share both curves.
    /// </summary>
    private readonly AnimationCurve volumeCurve = new AnimationCurve(new Keyframe(0f, 1f), new Keyframe(1f, 0f));
    private readonly AnimationCurve pitchCurve = new AnimationCurve(new Keyframe(0f, 1f), new Keyframe(1f, 1.5f));

    private static AudioClip[] Clips(params string[] names)
    {
        return Array.ConvertAll(names, name => new AudioClip { name = name });
    }

    /// <summary>
    /// A first frame of 500 s: the smoothed engines, whose lerp factor is the time passed over
    /// 500 s, then reach each RPM they are given.
    /// </summary>
    public EngineSoundTests()
    {
        EngineLoop.Frame(500f);
    }

    /// <summary>
    /// The RPM is fired once, not on every frame. Five frames give 0.5 s of play, which the tests
    /// check as a source time above 0.35.
    /// </summary>
    private static void Run(float rpm, int frames = 2)
    {
        EventManager.FireSetRPM(new EngineStatus { rpm = rpm, isThrottleDown = true });
        for (int i = 0; i < frames; i++)
        {
            EngineLoop.Frame(0.1f);
        }
    }

    private Engine NewEngine()
    {
        Engine engine = truck.AddComponent<Engine>();
        engine.clipsLoad = Clips("1000", "3000", "5000");
        engine.lowerLoad = truck.AddComponent<AudioSource>();
        engine.higherLoad = truck.AddComponent<AudioSource>();
        engine.SetMaxRPM(6000f);
        return engine;
    }

    private Engine1 NewEngine1()
    {
        Engine1 engine = truck.AddComponent<Engine1>();
        engine.clipsLoad = Clips("1000", "2000", "4000");
        engine.source1 = truck.AddComponent<AudioSource>();
        engine.source2 = truck.AddComponent<AudioSource>();
        engine.volumeCurve = volumeCurve;
        engine.pitchCurve = pitchCurve;
        return engine;
    }

    [Fact]
    public void EnginePlaysTheBracketingPairWithTheNearerClipLouder()
    {
        Engine engine = NewEngine();

        Run(3000f);

        Assert.Equal("1000", engine.lowerLoad.clip.name);
        Assert.Equal("3000", engine.higherLoad.clip.name);
        Assert.Equal(0f, engine.lowerLoad.volume, 3);
        Assert.Equal(0.5f, engine.higherLoad.volume, 3);
    }

    [Theory]
    [InlineData(-3000f, "1000", 0f, "3000", 0.5f)]
    [InlineData(100f, null, 0.25f, "1000", 0.25f)]
    [InlineData(9000f, "5000", 0f, null, 0.5f)]
    public void EngineRpmIsItsMagnitudeKeptWithin500AndMax(float rpm, string lowerClip, float lowerVolume, string higherClip, float higherVolume)
    {
        Engine engine = NewEngine();

        Run(rpm);

        Assert.Equal(lowerClip, engine.lowerLoad.clip?.name);
        Assert.Equal(higherClip, engine.higherLoad.clip?.name);
        Assert.Equal(lowerVolume, engine.lowerLoad.volume, 3);
        Assert.Equal(higherVolume, engine.higherLoad.volume, 3);
    }

    [Fact]
    public void Engine1SetsThePairFromTheCurvesAndPitchesTheEndClipsOutsideTheRange()
    {
        Engine1 engine = NewEngine1();

        // 3500 is three quarters of the way from the 2000 clip to the 4000 one. The expected 1.375
        // and 1.125 are 1 plus half of 0.75 and 1 plus half of 0.25.
        Run(3500f);
        Assert.Equal(0.025f, engine.source1.volume, 3);
        Assert.Equal(0.075f, engine.source2.volume, 3);
        Assert.Equal(1.375f * 0.7f, engine.source1.pitch, 3);
        Assert.Equal(1.125f * 0.7f, engine.source2.pitch, 3);

        // Outside the clips, the expected pitch is the RPM over the end clip's RPM: 500 / 1000 =
        // 0.5 and 5000 / 4000 = 1.25.
        Run(500f);
        Assert.Equal(0.5f, engine.source2.pitch, 3);

        Run(5000f);
        Assert.Equal(1.25f, engine.source1.pitch, 3);
    }

    [Fact]
    public void Engine1StartsThePairAgainOnlyWhenThePairChanges()
    {
        Engine1 engine = NewEngine1();

        Run(1500f, 5);
        Assert.True(engine.source1.isPlaying);
        Assert.True(engine.source1.time > 0.35f);

        // Going from the 1000/2000 pair to the 2000/4000 pair restarts source1, so after one frame
        // its time is under 0.05 instead of carrying on past 0.35.
        Run(3000f, 1);
        Assert.True(engine.source1.isPlaying);
        Assert.True(engine.source1.time < 0.05f);

        Run(5000f, 5);
        Assert.True(engine.source1.time > 0.35f);

        Run(3000f, 1);
        Assert.True(engine.source2.isPlaying);
    }

    [Fact]
    public void Engine2AlternatesThePairBetweenTheEvenAndOddClips()
    {
        Engine2 engine = truck.AddComponent<Engine2>();
        engine.clipsLoad = Clips("1000", "2000", "3000", "4000", "5000");
        engine.source0 = truck.AddComponent<AudioSource>();
        engine.source1 = truck.AddComponent<AudioSource>();
        engine.volumeCurve = volumeCurve;
        engine.pitchCurve = pitchCurve;

        // 1250 is a quarter of the way from 1000 to 2000, so source1 holds 2000 at 0.25 and
        // source0 the nearer clip at 0.75. At 2750 the nearer clip, 3000, sits on source0, so
        // even-indexed clips go to source0 and odd-indexed clips to source1.
        Run(1250f, 5);
        Assert.Equal(0.75f, engine.source0.volume, 3);
        Assert.Equal(0.25f, engine.source1.volume, 3);
        Assert.Equal("2000", engine.source1.clip.name);
        Assert.True(engine.source1.time > 0.35f);

        Run(2750f, 5);
        Assert.Equal(0.75f, engine.source0.volume, 3);
        Assert.Equal(0.25f, engine.source1.volume, 3);
        Assert.Equal(1.375f * 0.6f, engine.source1.pitch, 3);
        Assert.Equal("3000", engine.source0.clip.name);
        Assert.True(engine.source0.time > 0.35f);
    }

    [Theory]
    [InlineData(750f, 0)]
    [InlineData(751f, 1)]
    [InlineData(3000f, 1)]
    [InlineData(3001f, 2)]
    [InlineData(4800f, 2)]
    [InlineData(4801f, 3)]
    public void Engine3PlaysOneSourceByBandWithEachTopInclusive(float rpm, int band)
    {
        Engine3 engine = truck.AddComponent<Engine3>();
        AudioSource[] sources = { engine.idle = truck.AddComponent<AudioSource>(), engine.rpmLow = truck.AddComponent<AudioSource>(),
                                  engine.rpmMid = truck.AddComponent<AudioSource>(), engine.rpmHigh = truck.AddComponent<AudioSource>() };

        Run(rpm, 1);

        for (int i = 0; i < sources.Length; i++)
        {
            Assert.Equal(i == band ? 1f : 0f, sources[i].volume);
        }
    }
}
