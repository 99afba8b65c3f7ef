/*
 * Switches between four pre-assigned engine sources by rpm band. A coroutine runs every 0.1 s and
 * sets exactly one source to full volume and the other three to silent. It touches only volume,
 * never the clips or playback state. SetRPM, fed by the OnSetRPM event, eases rpm toward the
 * reported value as in the other engine variants.
 */
using UnityEngine;
using System.Collections;

public class Engine3 : MonoBehaviour
{
    private float rpm;
    private bool throttleDown;

    public AudioSource idle;
    public AudioSource rpmLow;
    public AudioSource rpmMid;
    public AudioSource rpmHigh;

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

            // Bands are ≤750 idle, ≤3000 low, ≤4800 mid, and high above that; for example, rpm
            // 3200 selects mid.
            if (rpm <= 750f) //  Idle, 750
            {
                idle.volume = 1f;
                rpmLow.volume = 0f;
                rpmMid.volume = 0f;
                rpmHigh.volume = 0f;
            }
            else if (rpm <= 3000f) //  RPM Low, 3000
            {
                idle.volume = 0f;
                rpmLow.volume = 1f;
                rpmMid.volume = 0f;
                rpmHigh.volume = 0f;
            }
            else if (rpm <= 4800f) //  RPM Mid, 4800
            {
                idle.volume = 0f;
                rpmLow.volume = 0f;
                rpmMid.volume = 1f;
                rpmHigh.volume = 0f;
            }
            else    //  RPM High, 7500
            {
                idle.volume = 0f;
                rpmLow.volume = 0f;
                rpmMid.volume = 0f;
                rpmHigh.volume = 1f;
            }

            yield return new WaitForSeconds(0.1f);
        }
    }

    /// <summary>
    /// rpm is floored at 500, so the idle band in practice covers 500..750.
    /// </summary>
    public void SetRPM(EngineStatus status)
    {
        timePassed += Time.deltaTime;
        rpm = Mathf.Lerp(rpm, Mathf.Abs(status.rpm), timePassed / 500f);
        rpm = (rpm < 500f) ? 500f : rpm;
        throttleDown = status.isThrottleDown;
    }
}
