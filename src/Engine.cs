/*
 * Crossfades two AudioSources between engine clips whose names are parsed as RPM values. Start
 * turns each clip name into a fraction of maxRPM, so SetMaxRPM has to run before Start. SetRPM
 * comes from the OnSetRPM event and clamps rpm to 500..maxRPM. Each frame, Update finds the pair
 * of clips on either side of the current ratio, swaps them in only when they change, and sets both
 * volumes by linear interpolation.
 */
using UnityEngine;

public class Engine : MonoBehaviour
{
    private float maxRPM;
    private float rpm;

    public AudioClip[] clipsLoad;
    private float[] clipRatiosLoad;
    public AudioSource lowerLoad;
    public AudioSource higherLoad;
    private float currentLowLoad;
    private float currentHiLoad;
    private float engineRPMLoad;
    private float incrementorLoad;

    public AudioClip[] clipsNoLoad;
    private float[] clipRatiosNoLoad;
    public AudioSource lowerNoLoad;
    public AudioSource higherNoLoad;
    private float currentLowNoLoad;
    private float currentHiNoLoad;
    private float engineRPMNoLoad;
    private float incrementorNoLoad;

    private float speedLoad = 0.003f;
    private float volumeAdjustment = 0.5f;

    void OnEnable()
    {
        EventManager.OnSetRPM += SetRPM;
    }

    void OnDisable()
    {
        EventManager.OnSetRPM -= SetRPM;
    }

    // Use this for initialization
    void Start()
    {
        clipRatiosLoad = new float[clipsLoad.Length];
        for (int i = 0; i < clipsLoad.Length; i++)
        {
            if (clipsLoad[i])
            {
                // Each clip name must parse as a number, or float.Parse throws. The bracketing
                // search relies on clips sorted by ascending RPM; a null entry leaves a ratio of
                // 0.
                clipRatiosLoad[i] = float.Parse(clipsLoad[i].name) / maxRPM;
            }
        }
    }

    void Update()
    {
        incrementorLoad += Time.deltaTime * speedLoad;

        // The ratio uses engineRPMLoad before it is refreshed below, so the audio trails the
        // reported rpm by one frame.
        float rpmRat = engineRPMLoad/maxRPM;
        DetermineClips(clipsLoad, clipRatiosLoad, ref lowerLoad, ref higherLoad, ref currentLowLoad, ref currentHiLoad, rpmRat);
        SetAudioProperties(ref lowerLoad, ref higherLoad, ref currentLowLoad, ref currentHiLoad, rpmRat);

        engineRPMLoad = rpm;
    }

    public void SetMaxRPM(float max)
    {
        maxRPM = max;
    }

    public void SetRPM(EngineStatus status)
    {
        // With maxRPM 7000, a reported -8000 becomes 7000 and a reported 300 becomes 500.
        rpm = (Mathf.Abs(status.rpm) > maxRPM) ? maxRPM : Mathf.Abs(status.rpm);
        rpm = (rpm < 500f) ? 500f : rpm;
    }

    private void SetClips(ref AudioSource lower, ref AudioSource higher, AudioClip lowClip, AudioClip hiClip)
    {
        lower.clip = lowClip;
        lower.Play();

        higher.clip = hiClip;
        higher.Play();
    }

    /// <summary>
    /// Below the first ratio only the higher source plays clips[0]; above the last ratio only the
    /// lower source plays the last clip. Otherwise it brackets: with ratios [0.2, 0.5, 0.8] and a
    /// ratio of 0.6, lower gets clips[1], higher gets clips[2], and the bounds are 0.5 and 0.8.
    /// </summary>
    private void DetermineClips(AudioClip[] clips, float[] clipRatios, ref AudioSource lower, ref AudioSource higher, 
                                ref float currentLow, ref float currentHi, float rpmRat)
    {
        for (int i = 0; i < clips.Length; i++)
        {
            if (i == 0 && rpmRat <= clipRatios[0])
            {
                // Clips are reassigned only on change, because SetClips restarts playback.
                if (clips[0] != higher.clip)
                {
                    SetClips(ref lower, ref higher, null, clips[0]);
                }

                currentLow = 0f;
                currentHi = clipRatios[0];
                break;
            }
            else if (i == clips.Length - 1 && rpmRat > clipRatios[i])
            {
                if (clips[i] != lower.clip)
                {
                    SetClips(ref lower, ref higher, clips[i], null);
                }

                currentLow = clipRatios[i];
                currentHi = 1;
                break;
            }
            else if (rpmRat <= clipRatios[i])
            {
                if (clips[i - 1] != lower.clip || clips[i] != higher.clip)
                {
                    SetClips(ref lower, ref higher, clips[i - 1], clips[i]);
                }

                currentLow = clipRatios[i - 1];
                currentHi = clipRatios[i];
                break;
            }
        }
    }

    private void SetAudioProperties(ref AudioSource lower, ref AudioSource higher, ref float lowerClipRatio, ref float higherClipRatio, float rpmRat)
    {
        // For 0.6 between 0.5 and 0.8, lower is (0.2/0.3)*0.5 ≈ 0.33 and higher is (0.1/0.3)*0.5 ≈
        // 0.17. The two volumes always add up to volumeAdjustment.
        lower.volume = ((higherClipRatio - rpmRat) / (higherClipRatio - lowerClipRatio)) * volumeAdjustment;
        higher.volume = ((rpmRat - lowerClipRatio) / (higherClipRatio - lowerClipRatio)) * volumeAdjustment;
    }
}
