/*
 * Plays engine sound as one-shot clips on two sources. A coroutine re-evaluates them every 0.1 s
 * rather than every frame. Start builds EngineSound entries from clip names parsed as integer
 * RPMs. SetRPM, fed by the OnSetRPM event, eases rpm toward the reported value and records the
 * throttle. The coroutine picks the clips that bracket rpm and sets volume and pitch from the
 * curves. The low and high fields remember which entries are playing, so a clip restarts only when
 * the bracket changes.
 */
using UnityEngine;
using System.Collections;

public class Engine1 : MonoBehaviour
{
    private float rpm;
    private bool throttleDown;

    public AudioClip[] clipsLoad;
    public AudioSource source1;
    public AudioSource source2;
    public AnimationCurve volumeCurve;
    public AnimationCurve pitchCurve;

    private EngineSound[] sounds;
    private EngineSound low;
    private EngineSound high;

    private float maxRPM = 7500f;
    public float pitchMultiplier = 1f;
    private float volumeMultiplier = 0.1f;
    public float timeFactor = 0.1f;
    private float timePassed = 0f;

    void OnEnable()
    {
        EventManager.OnSetRPM += SetRPM;
    }

    void OnDisable()
    {
        EventManager.OnSetRPM -= SetRPM;
    }

    void Start()
    {
        // Null clips leave null slots. The search below relies on entries sorted by ascending rpm.
        sounds = new EngineSound[clipsLoad.Length];

        for (int i = 0; i < clipsLoad.Length; i++)
        {
            if (clipsLoad[i])
            {
                sounds[i] = new EngineSound(int.Parse(clipsLoad[i].name), clipsLoad[i]);
            }
        }

        StartCoroutine(ChangeEngineClips());
    }

    IEnumerator ChangeEngineClips()
    {
        while (true)
        {
            // Overwritten on every pass, so the inspector value lasts only until the first pass.
            if (throttleDown)
            {
                pitchMultiplier = 0.7f;
            }
            else
            {
                pitchMultiplier = 0.4f;
            }

            float currentDiff = 0f;
            float soundsDiff = 0f;
            float lowRatioVolume = 0f;
            float highRatioVolume = 0f;
            float lowRatioPitch = 1f;
            float highRatioPitch = 1f;

            // Below the lowest entry, pitch scales linearly: rpm 500 against a 1000 entry gives
            // pitch 0.5. The clip is retriggered only once the previous shot has finished.
            if (rpm <= sounds[0].rpm)
            {
                highRatioVolume = 0.3f;
                highRatioPitch = rpm / sounds[0].rpm;
                source2.pitch = highRatioPitch;
                if ( ! source2.isPlaying)
                {
                    source2.PlayOneShot(sounds[0].clip, highRatioVolume);
                }
                high = null;
            }
            else if (rpm >= sounds[sounds.Length-1].rpm)
            {
                currentDiff = rpm - sounds[sounds.Length-1].rpm;
                lowRatioVolume = 1f * volumeMultiplier;
                lowRatioPitch = rpm / sounds[sounds.Length-1].rpm;
                source1.pitch = lowRatioPitch;
                // EngineSound does not override Equals, so this compares references to the same
                // array entry.
                if ( ! sounds[sounds.Length-1].Equals(low))
                {
                    source1.Stop();
                    source2.Stop();
                    source1.PlayOneShot(sounds[sounds.Length-1].clip, lowRatioVolume);
                }
                low = sounds[sounds.Length-1];
                high = null;
            }
            else
            {
                // Searches downward for the first entry below rpm. Because rpm is under the top
                // entry here, i+1 always exists.
                for (int i = sounds.Length-1; i >= 0; i--)
                {
                    if (rpm > sounds[i].rpm)
                    {
                        currentDiff = sounds[i+1].rpm - sounds[i].rpm;
                        float lowRpmDiff = rpm - sounds[i].rpm;
                        float highRpmDiff = sounds[i+1].rpm - rpm;
                        soundsDiff = sounds[i+1].Difference(sounds[i]);

                        // Each curve gets the distance from its own end of the bracket. With
                        // entries 2000 and 4000 and rpm 2500, low gets curve(0.25) and high gets
                        // curve(0.75), both scaled by 0.1.
                        highRatioVolume = volumeCurve.Evaluate(highRpmDiff / currentDiff) * volumeMultiplier;
                        lowRatioVolume = volumeCurve.Evaluate(lowRpmDiff / currentDiff) * volumeMultiplier;
                        lowRatioPitch = pitchCurve.Evaluate(lowRpmDiff / currentDiff) * pitchMultiplier;
                        highRatioPitch = pitchCurve.Evaluate(highRpmDiff / currentDiff) * pitchMultiplier;

                        // These set base volume and pitch, and those also scale clips already
                        // started with PlayOneShot.
                        source1.volume = lowRatioVolume;
                        source1.pitch = lowRatioPitch;
                        source2.volume = highRatioVolume;
                        source2.pitch = highRatioPitch;

                        if ( ! sounds[i].Equals(low))
                        {
                            source1.Stop();
                            source1.PlayOneShot(sounds[i].clip);
                        }

                        if ( ! sounds[i+1].Equals(high))
                        {
                            source2.Stop();
                            source2.PlayOneShot(sounds[i+1].clip);
                        }

                        low = sounds[i];
                        high = sounds[i+1];
                        break;
                    }
                }
            }

            yield return new WaitForSeconds(0.1f);
        }
    }
    
    /// <summary>
    /// timePassed is never reset, so the lerp weight grows over play. After 50 s of accumulated
    /// calls it is 0.1, and after 500 s Lerp clamps it to 1, so rpm then jumps straight to the
    /// reported value.
    /// </summary>
    public void SetRPM(EngineStatus status)
    {
        timePassed += Time.deltaTime;
        rpm = Mathf.Lerp(rpm, Mathf.Abs(status.rpm), timePassed / 500f);
        rpm = (rpm < 500f) ? 500f : rpm;
        throttleDown = status.isThrottleDown;
    }
}
