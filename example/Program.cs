/*
 * Runs three scripted scenes in turn, standing in for the engine. Each scene builds GameObjects
 * and components and sets the fields the inspector would. It then drives frames through
 * EngineLoop.Frame, fires the events other game code would, and prints what the scripts left on
 * sources, materials and colliders. Each scene ends with EngineLoop.Unload, which empties the
 * shared live-object list, so later FindObjectsOfType calls see only the current scene. Static
 * state outside that list, such as EventManager handlers and GameManager.SelectedLevel, carries
 * over from one scene to the next.
 */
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
        // Console.WriteLine formats {0:F2} with the current culture, so this keeps '.' as the
        // decimal point whatever the machine's locale.
        CultureInfo.CurrentCulture = CultureInfo.InvariantCulture;
        EngineSounds();
        TireEffects();
        BodyDirt();
    }

    /// <summary>
    /// A truck with the four engine sound scripts, fed a rising and falling RPM.
    /// </summary>
    private static void EngineSounds()
    {
        GameObject truck = new GameObject("Truck");
        AnimationCurve volumeCurve = new AnimationCurve(new Keyframe(0f, 1f), new Keyframe(1f, 0f));
        AnimationCurve pitchCurve = new AnimationCurve(new Keyframe(0f, 1f), new Keyframe(1f, 1.5f));

        // AddComponent sends OnEnable at once, before any field below is set, while Start only
        // comes with the first EngineLoop.Frame, so every field must be assigned before that call.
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
        // The sweep climbs past the 6000 max set above to 6500, and comes down with the throttle
        // up at 4000 and 2000. It then goes negative at -1500 and ends at 600, below the lowest
        // clip name of 1000.
        foreach (float rpm in new[] { 800f, 1500f, 2500f, 3500f, 4500f, 5500f, 6500f, 4000f, 2000f, -1500f, 600f })
        {
            EventManager.FireSetRPM(new EngineStatus { rpm = rpm, isThrottleDown = rpm != 4000f && rpm != 2000f });
            // Play resets a source's time to 0 and each Frame adds 0.1 s to playing sources, so
            // Describe shows a short time for a source restarted in this step and a longer one for
            // a source left playing.
            EngineLoop.Frame(0.1f);
            EngineLoop.Frame(0.1f);
            Console.WriteLine("RPM {0}", rpm);
            Console.WriteLine("  Engine   lower {0} | higher {1}", Describe(engine.lowerLoad), Describe(engine.higherLoad));
            Console.WriteLine("  Engine1  source1 {0} | source2 {1}", Describe(engine1.source1), Describe(engine1.source2));
            Console.WriteLine("  Engine2  source0 {0} | source1 {1}", Describe(engine2.source0), Describe(engine2.source1));
            Console.WriteLine("  Engine3  idle {0:F0}, low {1:F0}, mid {2:F0}, high {3:F0}",
                engine3.idle.volume, engine3.rpmLow.volume, engine3.rpmMid.volume, engine3.rpmHigh.volume);
        }
        // Unload destroys every live object, sending OnDisable to behaviours and stopping their
        // coroutines, so the truck's audio sources are gone before the wheel scene lists sources.
        EngineLoop.Unload();
    }

    /// <summary>
    /// A wheel that rolls, spins and is hit on dirt, rock and snow, as physics would report it.
    /// </summary>
    private static void TireEffects()
    {
        GameObject wheel = new GameObject("Wheel");
        // With this 0.5 m radius, 20 rad/s is 10 m/s at the rim against the body's 9 m/s, while 28
        // rad/s is 14 m/s and 40 rad/s is 20 m/s.
        wheel.AddComponent<SphereCollider>().radius = 0.5f;
        Rigidbody body = wheel.AddComponent<Rigidbody>();
        Dust_Tire tire = wheel.AddComponent<Dust_Tire>();
        tire.dustEmitter = new GameObject("Dust");
        tire.dustEmitter.AddComponent<ParticleSystem>().startColor = new Color(0.6f, 0.45f, 0.3f);
        tire.chunkEmitter = new GameObject("Chunks");
        tire.chunkEmitter.AddComponent<ParticleSystem>();
        tire.tireModels = wheel.AddComponent<TireModels>();
        tire.tireModels.normal = new GameObject("Tire model");
        tire.tireModels.flat = new GameObject("Flat tire model");
        // Both flat parts start hidden, so the summary after the hits shows whether anything
        // switched them.
        tire.tireModels.flat.SetActive(false);
        tire.regularTire = new GameObject("Regular tire");
        tire.regularTire.AddComponent<Collider>();
        tire.flatTire = new GameObject("Flat tire");
        tire.flatTire.AddComponent<Collider>();
        tire.flatTire.SetActive(false);
        tire.flatSound = wheel.AddComponent<AudioSource>();
        tire.lowGrip = new PhysicMaterial("low grip");
        tire.mediumGrip = new PhysicMaterial("medium grip");
        tire.highGrip = new PhysicMaterial("high grip");
        AudioClip[] loops = Clips("dirt roll", "dirt skid", "rock roll", "rock skid");
        tire.dirtRollClip = loops[0];
        tire.dirtSkidClip = loops[1];
        tire.rockRollClip = loops[2];
        tire.rockSkidClip = loops[3];
        // The three grounds differ only in name and layer.
        GameObject dirt = new GameObject("Dirt") { layer = 27 };
        GameObject rock = new GameObject("Rock") { layer = 28 };
        GameObject snow = new GameObject("Snow") { layer = 29 };

        // These events are static and outlive Unload, so the printing handlers are removed again
        // at the end of the scene.
        EventManager.WheelsInContactHandler contact = id => Console.WriteLine("  OnWheelsInContact({0})", id);
        EventManager.DamageHandler damage = amount => Console.WriteLine("  OnDamage({0})", amount);
        EventManager.OnWheelsInContact += contact;
        EventManager.OnDamage += damage;
        // This first frame sends Start to the tire before any contact message reaches it.
        EngineLoop.Frame(0.1f);

        Console.WriteLine("Wheel");
        Wheel("rolling on dirt", tire, body, dirt, 20f);
        Wheel("spinning on dirt", tire, body, dirt, 40f);
        Wheel("spinning on rock", tire, body, rock, 40f);
        Wheel("slipping on rock", tire, body, rock, 28f);
        Wheel("rolling on snow", tire, body, snow, 20f);
        // SelectedLevel is static and is left at Baja when this scene ends, the level the body
        // dirt scene prints as its Baja look.
        GameManager.SelectedLevel = Levels.England;
        Wheel("spinning on dirt in England", tire, body, dirt, 40f);
        GameManager.SelectedLevel = Levels.Baja;
        Wheel("nearly still on dirt", tire, body, dirt, 0.5f);

        // Touch always uses an upward normal, so the three hits meet it at 10, 2 and 20 m/s along
        // the normal. The glancing hit's total speed is about 20.1 m/s, printed as 20.
        Hit("a soft hit", tire, rock, new Vector3(0f, 10f, 0f));
        Hit("a glancing hit", tire, rock, new Vector3(20f, 2f, 0f));
        Hit("a hard head-on hit", tire, rock, new Vector3(0f, 20f, 0f));
        // A second identical hard hit shows how the count moves on a repeat.
        Hit("another hard head-on hit", tire, rock, new Vector3(0f, 20f, 0f));
        Console.WriteLine("  regular tire collider {0}, flat tire {1}, normal model {2}, flat model {3}, flat sound {4}",
            tire.regularTire.collider.enabled ? "on" : "off", tire.flatTire.activeSelf ? "shown" : "hidden",
            tire.tireModels.normal.activeSelf ? "shown" : "hidden", tire.tireModels.flat.activeSelf ? "shown" : "hidden",
            tire.flatSound.isPlaying ? "playing" : "silent");

        // The wheel is still in the last contact from the hits when IsColliding is asked before
        // and after FireNextTrack.
        Console.WriteLine(" next track: touching a surface before {0}", tire.IsColliding());
        EventManager.FireNextTrack();
        Console.WriteLine(" next track: touching a surface after {0}", tire.IsColliding());

        EventManager.OnWheelsInContact -= contact;
        EventManager.OnDamage -= damage;
        EngineLoop.Unload();
    }

    /// <summary>
    /// Puts the wheel on a surface, spinning at the given rad/s while the body moves at 9 m/s,
    /// plays a frame and prints the grip, dust, chunks and the loops that play.
    /// </summary>
    private static void Wheel(string state, Dust_Tire tire, Rigidbody body, GameObject ground, float spin)
    {
        Console.WriteLine(" {0}", state);
        // Each state first leaves the ground before touching it again; SendMessage reaches private
        // handlers on every component of the wheel.
        tire.gameObject.SendMessage("OnCollisionExit", new Collision { gameObject = ground });
        // The 2 m/s upward relative velocity keeps this touch far slower than any of the hits.
        Touch(tire, ground, new Vector3(0f, 2f, 0f));
        // At 0.5 rad/s the rim moves only 0.25 m/s.
        body.angularVelocity = new Vector3(spin, 0f, 0f);
        body.velocity = new Vector3(0f, 0f, 9f);
        EngineLoop.Frame(0.1f);

        ParticleSystem dust = tire.dustEmitter.GetComponent<ParticleSystem>();
        ParticleSystem chunks = tire.chunkEmitter.GetComponent<ParticleSystem>();
        Console.WriteLine("  grip {0}; dust {1}, size {2:F2}, {3}; chunks {4}", tire.collider.sharedMaterial.name,
            dust.enableEmission ? "on" : "off", dust.startSize, dust.startColor, chunks.enableEmission ? "on" : "off");
        // Every enabled looping source on any live object is printed, not only the tire's, whether
        // it is playing or not.
        foreach (AudioSource loop in UnityEngine.Object.FindObjectsOfType<AudioSource>())
        {
            if (loop.loop && loop.enabled)
            {
                Console.WriteLine("  loop {0}: volume {1:F2}, pitch {2:F2}", loop.clip.name, loop.volume, loop.pitch);
            }
        }
    }

    private static void Hit(string hit, Dust_Tire tire, GameObject ground, Vector3 relativeVelocity)
    {
        // The printed speed is the relative velocity's magnitude, rounded to whole m/s.
        Console.WriteLine(" {0} at {1:F0} m/s", hit, relativeVelocity.magnitude);
        Touch(tire, ground, relativeVelocity);
        Console.WriteLine("  hits counted {0}", tire.damage);
    }

    /// <summary>
    /// What physics sends when the wheel meets the ground: one contact with an upward normal.
    /// </summary>
    private static void Touch(Dust_Tire tire, GameObject ground, Vector3 relativeVelocity)
    {
        // The contact point and normal are the same for every touch; only the relative velocity
        // and the ground change.
        ContactPoint point = new ContactPoint { point = new Vector3(0f, 0f, 12f), normal = new Vector3(0f, 1f, 0f) };
        tire.gameObject.SendMessage("OnCollisionEnter",
            new Collision { relativeVelocity = relativeVelocity, contacts = new[] { point }, gameObject = ground });
    }

    /// <summary>
    /// A truck body three levels under the vehicle root, on Baja, driving along Z to the finish.
    /// </summary>
    private static void BodyDirt()
    {
        GameObject vehicle = new GameObject("Vehicle");
        GameObject holder = new GameObject("Body holder");
        // Each parent link makes the body's world position the sum of the chain's local positions,
        // so moving the vehicle root moves the body without touching the body's own transform.
        holder.transform.parent = vehicle.transform;
        GameObject chassis = new GameObject("Chassis");
        chassis.transform.parent = holder.transform;
        GameObject body = new GameObject("Body");
        body.transform.parent = chassis.transform;
        Material material = new Material { name = "Truck body" };
        // The material is kept so its named float and colour properties can be read back below.
        body.AddComponent<Renderer>().sharedMaterial = material;
        body.AddComponent<GetDirty>();

        LevelDirtSettings dirt = new GameObject("Level dirt").AddComponent<LevelDirtSettings>();
        // Baja and Alaska get clearly different values, so the printout shows which level's
        // settings reached the material.
        dirt.baja = new DirtSettings { BumpHeight = 0.3f, DirtColor = new Color(0.8f, 0.7f, 0.5f), Transparency = 0.2f, Wetness = 0f };
        dirt.alaska = new DirtSettings { BumpHeight = 0.1f, DirtColor = Color.white, Transparency = 0.6f, Wetness = 0.8f };
        // FinishGate has only its Transform, left at the origin.
        new GameObject("FinishGate");

        Console.WriteLine("Body dirt");
        // This frame runs Start with the vehicle still at the origin, before the sweep moves it.
        EngineLoop.Frame(0.1f);
        Console.WriteLine(" Baja look: bump height {0:F2}, colour {1}, transparency {2:F2}, wetness {3:F2}",
            material.GetFloat("_BumpHeight"), material.GetColor("_DirtColor"), material.GetFloat("_Transparency"), material.GetFloat("_Wetness"));
        // The vehicle root has no parent, so setting its position sets its local position
        // directly; z runs from -50, behind the origin, out to 2500.
        foreach (float z in new[] { -50f, 600f, 1200f, 1800f, 2500f })
        {
            vehicle.transform.position = new Vector3(0f, 0f, z);
            EngineLoop.Frame(0.1f);
            Console.WriteLine(" at z {0,5:F0}: dirtiness {1:F2}", z, material.GetFloat("_Dirtiness"));
        }
        EngineLoop.Unload();
    }

    private static AudioClip[] Clips(params string[] names)
    {
        // Each clip is only a named object with no sound data.
        return Array.ConvertAll(names, name => new AudioClip { name = name });
    }

    private static string Describe(AudioSource source)
    {
        // A null clip reads as false through Object's bool conversion and prints "-"; the time is
        // shown only while the source plays.
        return string.Format("{0} vol {1:F2} pitch {2:F2} {3}", source.clip ? source.clip.name : "-",
            source.volume, source.pitch, source.isPlaying ? "playing " + source.time.ToString("F1") + " s" : "stopped");
    }
}
