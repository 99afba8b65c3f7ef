/*
 * The constructor builds one wheel for Dust_Tire (collider, rigidbody, emitters, tire models, grip
 * materials, loop clips), runs a first frame and records the wheel-contact and damage events into
 * lists. Tests send it OnCollisionEnter messages with a chosen ground layer and relative velocity,
 * set its spin and body speed, and advance a frame before reading grip, emitters, loops and
 * flat-tire state. DirtyBody builds a separate vehicle to check the values GetDirty writes to the
 * body's material.
 */
using System.Collections.Generic;
using UnityEngine;
using Xunit;

/// <summary>
/// Jobs 5 to 8: a wheel's surface effects and damage, a new track, and the body's dirt.
/// </summary>
public class TireAndDirtTests : SceneTest
{
    private readonly Dust_Tire tire;
    private readonly List<int> contacts = new List<int>();
    private readonly List<int> damage = new List<int>();

    /// <summary>
    /// A wheel as a scene holds it, started by a first frame; the test's handlers are counted.
    /// </summary>
    public TireAndDirtTests()
    {
        GameObject wheel = new GameObject("Wheel");
        wheel.AddComponent<SphereCollider>().radius = 0.5f;
        wheel.AddComponent<Rigidbody>();
        tire = wheel.AddComponent<Dust_Tire>();
        tire.dustEmitter = new GameObject("Dust");
        tire.dustEmitter.AddComponent<ParticleSystem>().startColor = new Color(0.6f, 0.45f, 0.3f);
        tire.chunkEmitter = new GameObject("Chunks");
        tire.chunkEmitter.AddComponent<ParticleSystem>();
        tire.tireModels = wheel.AddComponent<TireModels>();
        tire.tireModels.normal = new GameObject("Tire model");
        tire.tireModels.flat = new GameObject("Flat tire model");
        tire.regularTire = new GameObject("Regular tire");
        tire.regularTire.AddComponent<Collider>();
        tire.flatTire = new GameObject("Flat tire");
        tire.flatSound = wheel.AddComponent<AudioSource>();
        tire.lowGrip = new PhysicMaterial("low");
        tire.mediumGrip = new PhysicMaterial("medium");
        tire.highGrip = new PhysicMaterial("high");
        tire.dirtRollClip = new AudioClip { name = "dirt roll" };
        tire.dirtSkidClip = new AudioClip { name = "dirt skid" };
        tire.rockRollClip = new AudioClip { name = "rock roll" };
        tire.rockSkidClip = new AudioClip { name = "rock skid" };
        // This first frame runs before the lists subscribe, so nothing the wheel fires while
        // starting is recorded.
        EngineLoop.Frame(0.1f);
        EventManager.OnWheelsInContact += contacts.Add;
        EventManager.OnDamage += damage.Add;
    }

    public override void Dispose()
    {
        // Removing contacts.Add works because a delegate made from the same method on the same
        // list compares equal to the one added.
        EventManager.OnWheelsInContact -= contacts.Add;
        EventManager.OnDamage -= damage.Add;
        // SFX is static and SceneTest does not reset it, so the 0.5 set by the skid test would
        // otherwise carry into later tests.
        GameManager.SFX = 1f;
        base.Dispose();
    }

    private ParticleSystem Dust
    {
        get { return tire.dustEmitter.GetComponent<ParticleSystem>(); }
    }

    private ParticleSystem Chunks
    {
        get { return tire.chunkEmitter.GetComponent<ParticleSystem>(); }
    }

    private void Hit(int layer, Vector3 relativeVelocity)
    {
        // Every hit lands at the same point with an upward normal; only the ground layer and the
        // relative velocity differ between tests.
        ContactPoint point = new ContactPoint { point = new Vector3(0f, 0f, 5f), normal = new Vector3(0f, 1f, 0f) };
        tire.gameObject.SendMessage("OnCollisionEnter", new Collision
        {
            relativeVelocity = relativeVelocity,
            contacts = new[] { point },
            gameObject = new GameObject("Ground") { layer = layer }
        });
    }

    /// <summary>
    /// The wheel on a surface spinning at the given rad/s while the body moves at 9 m/s, one frame.
    /// </summary>
    private void Roll(int layer, float spin)
    {
        Hit(layer, new Vector3(0f, 2f, 0f));
        tire.rigidbody.angularVelocity = new Vector3(spin, 0f, 0f);
        tire.rigidbody.velocity = new Vector3(0f, 0f, 9f);
        EngineLoop.Frame(0.1f);
    }

    private List<AudioSource> PlayingLoops()
    {
        // Enabled looping sources anywhere in the scene count as playing surface loops, so tests
        // expect exactly one such source, or none.
        return new List<AudioSource>(UnityEngine.Object.FindObjectsOfType<AudioSource>()).FindAll(s => s.loop && s.enabled);
    }

    [Fact]
    public void SpinningOnDirtThrowsDustAndChunksAndSkids()
    {
        // The right rear wheel is expected to report contact as 4. With SFX at 0.5, the skid loop
        // is expected at 0.1 volume and a pitch of the spin over 30 plus 0.1, which is 1.433 for
        // 40 rad/s.
        tire.tireID = Dust_Tire.TireID.RightRear;
        GameManager.SFX = 0.5f;

        Roll(27, 40f);

        Assert.Equal(new[] { 4 }, contacts);
        Assert.Equal("medium", tire.collider.sharedMaterial.name);
        Assert.True(Dust.enableEmission);
        Assert.Equal(new Color(0.6f, 0.45f, 0.3f), Dust.startColor);
        Assert.True(Chunks.enableEmission);
        AudioSource loop = Assert.Single(PlayingLoops());
        Assert.Equal("dirt skid", loop.clip.name);
        Assert.Equal(0.1f, loop.volume, 3);
        Assert.Equal(40f / 30f + 0.1f, loop.pitch, 3);
    }

    [Theory]
    [InlineData(27, 40f, "medium")]
    [InlineData(28, 40f, "low")]
    [InlineData(28, 28f, "medium")]
    [InlineData(28, 20f, "high")]
    public void GripDropsWithSlipAndKeepsMediumOnDirt(int layer, float spin, string grip)
    {
        Roll(layer, spin);

        Assert.Equal(grip, tire.collider.sharedMaterial.name);
    }

    [Theory]
    [InlineData(28, "rock roll", 0.5f)]
    [InlineData(29, "dirt roll", 1f)]
    public void RockDustIsGreyAndSnowDustWhite(int layer, string loop, float shade)
    {
        Roll(layer, 20f);

        Assert.Equal(new Color(shade, shade, shade), Dust.startColor);
        Assert.Equal(loop, Assert.Single(PlayingLoops()).clip.name);
    }

    [Theory]
    [InlineData(Levels.England, 40f, true)]
    [InlineData(Levels.Baja, 0.5f, false)]
    public void NoDustInEnglandNorForANearStillWheel(Levels level, float spin, bool chunks)
    {
        GameManager.SelectedLevel = level;

        Roll(27, spin);

        Assert.False(Dust.enableEmission);
        Assert.Equal(chunks, Chunks.enableEmission);
        Assert.Equal(chunks, PlayingLoops().Count == 1);
    }

    [Fact]
    public void SecondHardHeadOnHitGivesAFlat()
    {
        // The first 20 m/s head-on hit gives no damage event and leaves the regular collider on.
        // The second gives one damage event of 15 and switches to the flat collider, models and
        // sound.
        Hit(28, new Vector3(0f, 20f, 0f));
        Assert.Empty(damage);
        Assert.True(tire.regularTire.collider.enabled);

        Hit(28, new Vector3(0f, 20f, 0f));

        Assert.Equal(new[] { 15 }, damage);
        Assert.False(tire.regularTire.collider.enabled);
        Assert.True(tire.flatTire.activeSelf);
        Assert.False(tire.tireModels.normal.activeSelf);
        Assert.True(tire.tireModels.flat.activeSelf);
        Assert.True(tire.flatSound.isPlaying);
    }

    [Theory]
    [InlineData(0f, 10f, 0f)]
    [InlineData(20f, 2f, 0f)]
    public void SoftOrGlancingHitsAreNotCounted(float x, float y, float z)
    {
        Hit(28, new Vector3(x, y, z));

        Assert.Equal(0, tire.damage);
    }

    [Fact]
    public void NextTrackClearsTheContact()
    {
        Roll(29, 20f);
        Assert.True(tire.IsColliding());

        // The next-track event alone clears the contact; no frame runs in between.
        EventManager.FireNextTrack();

        Assert.False(tire.IsColliding());
    }

    private static Material DirtyBody(float z)
    {
        // Vehicle, holder, body and model are nested in that order. GetDirty writes to the
        // material on the model's renderer, and with Alaska selected the test expects the alaska
        // settings.
        GameObject vehicle = new GameObject("Vehicle");
        GameObject holder = new GameObject("Body holder");
        holder.transform.parent = vehicle.transform;
        GameObject body = new GameObject("Body");
        body.transform.parent = holder.transform;
        GameObject model = new GameObject("Body model");
        model.transform.parent = body.transform;
        Material material = new Material();
        model.AddComponent<Renderer>().sharedMaterial = material;
        model.AddComponent<GetDirty>();
        LevelDirtSettings settings = new GameObject("Level dirt").AddComponent<LevelDirtSettings>();
        settings.alaska = new DirtSettings { BumpHeight = 0.1f, DirtColor = Color.white, Transparency = 0.6f, Wetness = 0.8f };
        new GameObject("FinishGate");
        GameManager.SelectedLevel = Levels.Alaska;

        // The first frame runs with the vehicle at the origin. Dirtiness is read after the vehicle
        // moves to z and a second frame runs.
        EngineLoop.Frame(0.1f);
        vehicle.transform.position = new Vector3(0f, 0f, z);
        EngineLoop.Frame(0.1f);
        return material;
    }

    [Fact]
    public void BodyTakesTheLevelsDirtLookThenDirtGrowsWithZ()
    {
        Material material = DirtyBody(600f);

        Assert.Equal(0.1f, material.GetFloat("_BumpHeight"));
        Assert.Equal(Color.white, material.GetColor("_DirtColor"));
        Assert.Equal(0.6f, material.GetFloat("_Transparency"));
        Assert.Equal(0.8f, material.GetFloat("_Wetness"));
        Assert.Equal(0.3f, material.GetFloat("_Dirtiness"), 3);
    }

    [Theory]
    [InlineData(-50f, 0f)]
    [InlineData(2500f, 0.9f)]
    public void DirtStaysWithinCleanAndNineTenths(float z, float dirtiness)
    {
        Assert.Equal(dirtiness, DirtyBody(z).GetFloat("_Dirtiness"), 3);
    }
}
