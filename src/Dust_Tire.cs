/*
 * Gives one wheel its surface response: it picks the collider's grip material, toggles looping
 * roll and skid sounds, and drives dust and chunk particles. Collision callbacks set a rock, dirt
 * or snow flag from the other object's layer, move both emitters to the contact point and raise
 * the wheels-in-contact event. Each frame, Update compares rim speed (angular speed times radius)
 * with the body's linear speed to tell spinning from rolling, then combines that with the surface
 * flags. Hard, head-on hits add to a damage count that swaps in the flat tire. Start must run
 * before Update, because it caches the particle systems and creates the four audio sources.
 */
using System.Collections;
using UnityEngine;

public class Dust_Tire : MonoBehaviour
{
    public string[] activationTags = { "dirt", "rock", "snow" };
    public TireModels tireModels;
    public AudioSource flatSound;
    /// <summary>
    /// Values start at 1, so the int sent with the wheels-in-contact event runs from 1 (LeftFront)
    /// to 4 (RightRear).
    /// </summary>
    public enum TireID { LeftFront = 1, RightFront, LeftRear, RightRear }
    public TireID tireID = TireID.LeftFront;
    public GameObject dustEmitter;
    public GameObject chunkEmitter;

    private Color defaultColor;
    private ParticleSystem particleDust;
    private ParticleSystem particleChunk;

    public PhysicMaterial lowGrip;
    public PhysicMaterial mediumGrip;
    public PhysicMaterial highGrip;

    public float dirtRollVolume = 0.25f;
    public float dirtSkidVolume = 0.2f;
    public float rockRollVolume = 0.25f;
    public float rockSkidVolume = 0.2f;

    public float dirtRollPitch = 1f;
    public float dirtSkidPitch = 1f;
    public float rockRollPitch = 1f;
    public float rockSkidPitch = 1f;

    public int damage = 0;
    public GameObject regularTire;
    public GameObject flatTire;
    public bool hasFlat = false;

    /// <summary>
    /// Slip is measured in world units per second: above 4 counts as spinning, above 8 as a hard
    /// spin.
    /// </summary>
    private float slipThreshold = 4f;
    private AudioSource dirtRollSource;
    private AudioSource dirtSkidSource;
    private AudioSource rockRollSource;
    private AudioSource rockSkidSource;

    public AudioClip dirtRollClip;
    public AudioClip dirtSkidClip;
    public AudioClip rockRollClip;
    public AudioClip rockSkidClip;

    private bool onRock = false;
    private bool onDirt = false;
    private bool onSnow = false;
    private bool spinning = false;
    private bool skidding = false;
    private float slipAngle;
    private ContactPoint hitPoint;
    private float radius;
    private float slipFactor;
    private int counter = 0;

    void OnEnable()
    {
        EventManager.OnNextTrack += OnNextTrack;
    }

    void OnDisable()
    {
        EventManager.OnNextTrack -= OnNextTrack;
    }

    /// <summary>
    /// Builds a child object at the given local position holding a new AudioSource, and returns
    /// that source; looping sources start at volume 0.
    /// </summary>
    private AudioSource CreateAudioSource(AudioClip clip, bool loop, bool playImmediately, Vector3 position)
    {
        GameObject obj = new GameObject("audio");
        obj.transform.parent = transform;
        obj.transform.localPosition = position;
        obj.transform.localRotation = Quaternion.identity;

        obj.AddComponent(typeof(AudioSource));

        obj.audio.clip = clip;
        obj.audio.playOnAwake = true;

        if (loop)
        {
            obj.audio.volume = 0;
            obj.audio.loop = true;
        }
        else
        {
            obj.audio.loop = false;
        }

        if (playImmediately)
        {
            obj.audio.Play();
        }

        return obj.audio;
    }

    void Start()
    {
        radius = gameObject.GetComponent<SphereCollider>().radius;

        // Read before any frame recolours the emitter, so dirt can restore the original colour
        // after rock or snow has overwritten it.
        defaultColor = dustEmitter.GetComponent<ParticleSystem>().startColor;
        particleDust = dustEmitter.GetComponent<ParticleSystem>();
        particleDust.enableEmission = false;

        particleChunk = chunkEmitter.GetComponent<ParticleSystem>();
        particleChunk.enableEmission = false;

        // All four sources start playing at once; Update switches them on and off through enabled
        // instead of stopping and restarting them.
        dirtRollSource = CreateAudioSource(dirtRollClip, true, true, Vector3.zero);
        dirtSkidSource = CreateAudioSource(dirtSkidClip, true, true, Vector3.zero);
        rockRollSource = CreateAudioSource(rockRollClip, true, true, Vector3.zero);
        rockSkidSource = CreateAudioSource(rockSkidClip, true, true, Vector3.zero);
    }

    void Update()
    {
        // Volumes are rescaled every frame, so a change to GameManager.SFX takes effect
        // immediately.
        dirtRollSource.volume = GameManager.SFX * dirtRollVolume;
        dirtSkidSource.volume = GameManager.SFX * dirtSkidVolume;
        rockRollSource.volume = GameManager.SFX * rockRollVolume;
        rockSkidSource.volume = GameManager.SFX * rockSkidVolume;

        // Pitch ratio is angular speed / 30 + 0.1, clamped to 0.5..3. For example, 15 rad/s gives
        // 0.6, 3 rad/s gives 0.2 which is raised to 0.5, and 120 rad/s gives 4.1 which is cut to
        // 3.
        float ratio = (rigidbody.angularVelocity.magnitude) / 30f;
        ratio += 0.1f;
        ratio = (ratio > 3f) ? 3f : ratio;
        ratio = (ratio < 0.5f) ? 0.5f : ratio;

        dirtRollSource.pitch = dirtRollPitch * ratio;
        dirtSkidSource.pitch = dirtSkidPitch * ratio;
        rockRollSource.pitch = rockRollPitch * ratio;
        rockSkidSource.pitch = rockSkidPitch * ratio;

        bool rollDirt = false;
        bool skidDirt = false;
        bool rollRock = false;
        bool skidRock = false;
        bool particleMax = false;
        bool chunkMax = false;

        // Positive when the tread moves faster than the body. For example, with radius 0.5, 30
        // rad/s and speed 5, slip is 15 - 5 = 10. That is above 8, so the wheel counts as spinning
        // and gets lowGrip, or mediumGrip on dirt. A wheel turning slower than the body gives a
        // negative value and lands in the highGrip branch.
        slipFactor = rigidbody.angularVelocity.magnitude * radius - rigidbody.velocity.magnitude;

        // The doubled threshold has to be tested first; otherwise the plain threshold test would
        // catch every spin.
        if (slipFactor > slipThreshold * 2)
        {
            spinning = true;
            skidding = false;

            if (onDirt)
            {
                gameObject.collider.sharedMaterial = mediumGrip;
            }
            else
            {
                gameObject.collider.sharedMaterial = lowGrip;
            }
        }
        else if (slipFactor > slipThreshold)
        {
            spinning = true;
            skidding = false;

            gameObject.collider.sharedMaterial = mediumGrip;
        }
        else
        {
            spinning = false;
            skidding = false;

            gameObject.collider.sharedMaterial = highGrip;
        }

        // 0.02 corresponds to about 0.7 rad/s. Below that all six flags stay false, so every sound
        // and both emitters are switched off.
        float spinSpeed = (rigidbody.angularVelocity.magnitude / 35f);
        if (spinSpeed > 0.02f)
        {
            // This is overwritten by particleMax at the end of Update, so what counts in the end
            // is the flag.
            particleDust.enableEmission = true;
            // Rock is checked before dirt and snow, so it wins when more than one surface flag is
            // set.
            if (onRock)
            {
                particleDust.startSize = (rigidbody.angularVelocity.magnitude / 35f);
                particleDust.startColor = Color.grey;

                if (spinning)
                {
                    particleMax = true;
                    skidRock = true;
                }
                else if (skidding)
                {
                    skidRock = true;
                    particleMax = true;
                }
                else
                {
                    rollRock = true;
                    particleMax = false;
                }
            }
            else if (onDirt || onSnow)
            {
                particleDust.startSize = (rigidbody.angularVelocity.magnitude / 35f);
                particleMax = true;

                if (spinning)
                {
                    skidDirt = true;
                    chunkMax = true;
                }
                else if (skidding)
                {
                    skidDirt = true;
                    chunkMax = true;
                }
                else
                {
                    rollDirt = true;
                    chunkMax = false;
                }

                // Dirt restores the cached colour; the snow path makes dust white.
                if (onDirt)
                {
                    particleDust.startColor = defaultColor;
                }
                else
                {
                    particleDust.startSize = (rigidbody.angularVelocity.magnitude / 35f);
                    particleDust.startColor = Color.white;
                }
            }

            // On this level dust is suppressed on every surface, but chunk emission and sounds
            // still follow the surface.
            if (GameManager.SelectedLevel == Levels.England)
            {
                particleMax = false;
            }
        }

        dirtRollSource.enabled = rollDirt;
        dirtSkidSource.enabled = skidDirt;
        rockRollSource.enabled = rollRock;
        rockSkidSource.enabled = skidRock;

        particleDust.enableEmission = particleMax;
        particleChunk.enableEmission = chunkMax;
    }

    void OnCollisionEnter(Collision col)
    {
        // A hit counts only above 15 units/s of relative speed, with its direction within about 41
        // degrees of the first contact normal (dot above 0.75).
        if (col.relativeVelocity.magnitude > 15f)
        {
            if (Vector3.Dot(col.relativeVelocity.normalized, col.contacts[0].normal) > 0.75f)
            {
                // Keeps counting after the flat; hasFlat stops GiveFlat from running a second time
                // through this path.
                damage++;
                // The first qualifying hit is tolerated; the second gives the flat, once.
                if (damage > 1 && !hasFlat)
                {
                    GiveFlat();
                    flatSound.Play();
                }
            }
        }

        // Layers 28, 27 and 29 set the rock, dirt and snow flags in turn; any other layer changes
        // nothing but can still count as damage above.
        if (col.gameObject.layer == 28)
        {
            EventManager.FireWheelsInContact((int)tireID);

            if (col.contacts.Length > 0)
            {
                hitPoint = col.contacts[0];
                Vector3 position = hitPoint.point;
                particleDust.transform.position = position;
                particleChunk.transform.position = position;
            }
            onRock = true;
        }
        else if (col.gameObject.layer == 27)
        {
            EventManager.FireWheelsInContact((int)tireID);

            if (col.contacts.Length > 0)
            {
                hitPoint = col.contacts[0];
                Vector3 position = hitPoint.point;
                particleDust.transform.position = position;
                particleChunk.transform.position = position;
            }
            onDirt = true;
        }
        else if (col.gameObject.layer == 29)
        {
            EventManager.FireWheelsInContact((int)tireID);

            if (col.contacts.Length > 0)
            {
                hitPoint = col.contacts[0];
                Vector3 position = hitPoint.point;
                particleDust.transform.position = position;
                particleChunk.transform.position = position;
            }
            onSnow = true;
        }
    }

    /// <summary>
    /// Leaving any collider clears all three flags, even while the tire still touches another
    /// surface.
    /// </summary>
    void OnCollisionExit(Collision col)
    {
        onRock = false;
        onDirt = false;
        onSnow = false;
    }

    IEnumerator SetWheelInContact()
    {
        yield return new WaitForFixedUpdate();
        EventManager.FireWheelsInContact((int)tireID);
    }

    /// <summary>
    /// Turns off the regular tire's collider, activates the flat tire object, swaps the visible
    /// models and sends 15 to the damage event. Calling it directly does not check hasFlat.
    /// </summary>
    public void GiveFlat ()
    {
        regularTire.GetComponent<Collider>().enabled = false;
        flatTire.SetActive(true);
        tireModels.normal.SetActive(false);
        tireModels.flat.SetActive(true);
        flatSound.Play();
        hasFlat = true;

        EventManager.FireDamage(15);
    }

    /// <summary>
    /// True while any surface flag is set, meaning a contact has been entered and not yet exited.
    /// </summary>
    public bool IsColliding()
    {
        if (onRock || onDirt || onSnow)
        {
            return true;
        }

        return false;
    }

    /// <summary>
    /// Gives back the contact stored by the latest surface hit; before any such hit it is a default
    /// ContactPoint.
    /// </summary>
    public ContactPoint HitPoint()
    {
        return hitPoint;
    }

    /// <summary>
    /// Clears contact state when the track changes, so stale flags do not carry over.
    /// </summary>
    void OnNextTrack()
    {
        onRock = false;
        onDirt = false;
        onSnow = false;
    }
}
