/*
 * Splits engine clips by array index into even and odd lists, so source0 always plays even-list
 * clips and source1 odd-list ones. A coroutine re-evaluates the sounds every 0.1 s; the lowest and
 * highest cases only log. In between, it finds the even entry just below rpm and brackets rpm
 * either between that entry and the next odd one, or between that odd entry and the next even one.
 * It then sets both sources' volume and pitch from the curves. EngineSound is the plain
 * RPM-and-clip record shared with Engine1.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class Engine2 : MonoBehaviour
{
    private float rpm;
    private bool throttleDown;

    public AudioClip[] clipsLoad;
    public AudioSource source0;
    public AudioSource source1;
    public AnimationCurve volumeCurve;
    public AnimationCurve pitchCurve;

    private List<EngineSound> soundsEven;
    private List<EngineSound> soundsOdd;
    private EngineSound low;
    private EngineSound high;

    private float maxRPM = 7500f;
    public float pitchMultiplier = 1f;
    private float volumeMultiplier = 1f;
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
        soundsEven = new List<EngineSound>();
        soundsOdd = new List<EngineSound>();

        for (int i = 0; i < clipsLoad.Length; i++)
        {
            if (clipsLoad[i])
            {
                // The split is by position, not rpm. With an ascending clip array, entries
                // interleave as even[i] < odd[i] < even[i+1].
                if (i % 2 == 0)
                    soundsEven.Add(new EngineSound(int.Parse(clipsLoad[i].name), clipsLoad[i]));
                else
                    soundsOdd.Add(new EngineSound(int.Parse(clipsLoad[i].name), clipsLoad[i]));
            }
        }

        foreach (EngineSound sound in soundsEven)
        {
            Debug.Log(sound.rpm);
        }

        foreach (EngineSound sound in soundsOdd)
        {
            Debug.Log(sound.rpm);
        }

        StartCoroutine(ChangeEngineClips());
    }

    IEnumerator ChangeEngineClips()
    {
        while (true)
        {
            float currentDiff = 0f;
            float lowRatioVolume = 1f;
            float highRatioVolume = 1f;
            float lowRatioPitch = 1f;
            float highRatioPitch = 1f;

            if (throttleDown)
            {
                pitchMultiplier = 0.6f;
            }
            else
            {
                pitchMultiplier = 0.4f;
            }

            //  Lowest Sound Possible
            if (rpm <= soundsEven[0].rpm)
            {
                Debug.Log("Play Lowest Sound");
            }
            //  Highest Sound Possible
            else if (rpm >= soundsEven[soundsEven.Count-1].rpm || rpm >= soundsOdd[soundsOdd.Count-1].rpm)
            {
                Debug.Log("Play Highest Sound");
            }
        	else
            {
                Debug.Log("Play Middle Sounds: " + rpm);
                // One index i serves both lists, which works only with the interleaving above.
                for (int i = soundsEven.Count-1; i >= 0; i--)
                {
                    if (rpm > soundsEven[i].rpm)
                    {
                        // Take even 1000/3000/5000 and odd 2000/4000. At rpm 4500, i=1 and
                        // odd[1]=4000 is below, so the bracket is 4000..5000 with both offsets 500
                        // (weight 0.5). At rpm 3500 the else branch takes 3000..4000.
                        if (rpm > soundsOdd[i].rpm)
                        {
                            currentDiff = soundsEven[i+1].rpm - soundsOdd[i].rpm;
                            float lowRpmDiff = rpm - soundsOdd[i].rpm;
                            float highRpmDiff = soundsEven[i+1].rpm - rpm;

                            highRatioVolume = volumeCurve.Evaluate(highRpmDiff / currentDiff) * volumeMultiplier;
                            lowRatioVolume = volumeCurve.Evaluate(lowRpmDiff / currentDiff) * volumeMultiplier;
                            lowRatioPitch = pitchCurve.Evaluate(lowRpmDiff / currentDiff) * pitchMultiplier;
                            highRatioPitch = pitchCurve.Evaluate(highRpmDiff / currentDiff) * pitchMultiplier;

                            // In this branch odd is the lower sound on source1 and even the higher
                            // on source0; the else branch swaps the roles.
                            source1.volume = lowRatioVolume;
                            source1.pitch = lowRatioPitch;
                            source0.volume = highRatioVolume;
                            source0.pitch = highRatioPitch;

                            // Only the higher source gets a new clip here; the lower source keeps
                            // whatever clip it already had.
                            if ( ! soundsEven[i+1].clip.Equals(source0.clip))
                            {
                                source0.Stop();
                                source0.clip = soundsEven[i+1].clip;
                                source0.Play();
                            }
                            Debug.Log("HighVolume: " + highRatioVolume + ", LowVolume: " + lowRatioVolume);
                        }
                        else
                        {
                            currentDiff = soundsOdd[i].rpm - soundsEven[i].rpm;
                            float lowRpmDiff = rpm - soundsEven[i].rpm;
                            float highRpmDiff = soundsOdd[i].rpm - rpm;

                            highRatioVolume = volumeCurve.Evaluate(highRpmDiff / currentDiff) * volumeMultiplier;
                            lowRatioVolume = volumeCurve.Evaluate(lowRpmDiff / currentDiff) * volumeMultiplier;
                            lowRatioPitch = pitchCurve.Evaluate(lowRpmDiff / currentDiff) * pitchMultiplier;
                            highRatioPitch = pitchCurve.Evaluate(highRpmDiff / currentDiff) * pitchMultiplier;

                            source0.volume = lowRatioVolume;
                            source0.pitch = lowRatioPitch;
                            source1.volume = highRatioVolume;
                            source1.pitch = highRatioPitch;

                            if ( ! soundsOdd[i].clip.Equals(source1.clip))
                            {
                                source1.Stop();
                                source1.clip = soundsOdd[i].clip;
                                source1.Play();
                            }
                            
                            Debug.Log("HighVolume: " + highRatioVolume + ", LowVolume: " + lowRatioVolume);
                        }
                    break;
                    }
                }
            }

            yield return new WaitForSeconds(0.1f);
        }
    }

    /// <summary>
    /// Same easing as Engine1: the weight grows with accumulated time, and rpm never drops below
    /// 500.
    /// </summary>
    public void SetRPM(EngineStatus status)
    {
        timePassed += Time.deltaTime;
        rpm = Mathf.Lerp(rpm, Mathf.Abs(status.rpm), timePassed / 500f);
        rpm = (rpm < 500f) ? 500f : rpm;
        throttleDown = status.isThrottleDown;
    }
}

/// <summary>
/// Pairs a clip with its RPM. It does not override Equals, so equality checks on it compare
/// references.
/// </summary>
public class EngineSound
{
    public int rpm;
    public float volume;
    public float pitch;
    public AudioClip clip;

    public EngineSound()
    {
        rpm = 1000;
        volume = 1f;
        pitch = 1f;
        clip = null;
    }

    public EngineSound(int rpm, AudioClip clip)
    {
        this.rpm = rpm;
        this.volume = 1f;
        this.pitch = 1f;
        this.clip = clip;
    }

    /// <summary>
    /// Absolute RPM gap between two entries: 4000 against 2500 gives 1500.
    /// </summary>
    public int Difference(EngineSound sound)
    {
        return System.Math.Abs(this.rpm - sound.rpm);
    }
}
