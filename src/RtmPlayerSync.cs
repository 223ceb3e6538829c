using System;
using UnityEngine;
using System.Collections;
using 귤;

public class RtmPlayerSync : MonoBehaviour
{
    /// <summary>
    /// Bits are assigned out of declaration order, so the numeric values are what go over the wire;
    /// renumbering breaks sync with other clients.
    /// </summary>
    [Flags]
    public enum EnRtmPlayerSyncFlag
    {
        NONE    = 0,
        LIGHT   = 1 << 1,
        NITRO   = 1 << 0,
        BOOSTER = 1 << 3,
        WING    = 1 << 2,
        HANDBREAK = 1 << 4,
    }

    /// <summary>
    /// Only sync payloads whose type byte equals this value are treated as player data; all others
    /// are ignored.
    /// </summary>
    const byte SyncTypePlayer = 3;

    public bool forceSync = false;

    Vector3 targetPosition;
    Vector3 startPosition;

    Quaternion targetRotation;
    Quaternion startRotation;

    float lerpTime;

    NetEntity netEntity;
    귤.긑     lastSentData;

    bool isFirstUpdate = true;

    RtmView rtmView;

    Transform cachedTransform;

    EnRtmPlayerSyncFlag receivedFlags;
    float  receivedGauge;
    float  receivedTime;

    RoarCar roarCar = null;

    VehicleControl vehicleControl = null;

    Vector3 smoothVelocity;

    void Start()
    {
        cachedTransform = transform;     

        roarCar = GetComponent<RoarCar>();

        vehicleControl = GetComponent<VehicleControl>();
    }

    /// <summary>
    /// Run from the first Update rather than Start, so sibling and child components are looked up
    /// only after every Start has run.
    /// </summary>
    void Initialize()
    {
        netEntity = GetComponentInChildren<NetEntity>();

        rtmView = GetComponent<RtmView>();           

        targetPosition = cachedTransform.position;
        startPosition = cachedTransform.position;
        targetRotation = cachedTransform.localRotation;
        startRotation = cachedTransform.localRotation;

        // Only the entity that passes this check sends its state; every other copy only receives
        // and interpolates.
        if (netEntity.isOwner)
        {
            StartCoroutine(SendRoutine());
        }

        rtmView.AddSyncListener(OnSyncReceived);

    }

    /// <summary>
    /// Samples state every 0.05 s (about 20 Hz) but sends only when it changed enough or a send was
    /// forced.
    /// </summary>
    IEnumerator SendRoutine()
    {
        while(true)
        {
            yield return new WaitForSeconds(0.05f);

            귤.긑 data = BuildSyncData();

            // On the first pass lastSentData is a default value, so a car resting near the origin
            // with zero gauge and flags may not be sent until it moves or forceSync is set.
            if (!IsSimilar(lastSentData, data) || forceSync)
            {
                rtmView.Send(data);

                lastSentData = data;

                forceSync = false;
            }
        }
    }

    /// <summary>
    /// Each float field must differ by less than 0.1 in both directions; rotation is in degrees, so
    /// a wrap from 359.95 to 0.05 counts as a change.
    /// </summary>
    bool IsSimilar(귤.긑 a, 귤.긑 b)
    {
        return Mathf.Abs(a.궼 - b.궼) < 0.1f &&
            Mathf.Abs(a.금 - b.금) < 0.1f &&
            Mathf.Abs(a.긜 - b.긜) < 0.1f &&
            Mathf.Abs(a.긭 - b.긭) < 0.1f &&
            Mathf.Abs(a.귲 - b.귲) < 0.1f &&
            Mathf.Abs(a.긥 - b.긥) < 0.1f &&
            Mathf.Abs(a.귒 - b.귒) < 0.1f &&
            a.flags == b.flags;
    }

    /// <summary>
    /// Other sync types share the same view listener, so the type byte is checked before the cast.
    /// </summary>
    void OnSyncReceived(bool reliable, string sender, 귤.귿 message)
    {
        byte syncType = message.귤();
        if (syncType != SyncTypePlayer)
            return;

        귤.긑 data = (귤.긑)message;

        ApplySyncData(data);
    }

    void OnDestroy()
    {
        rtmView.RemoveSyncListener(OnSyncReceived);
    }

    귤.긑 BuildSyncData()
    {
        Vector3    position = cachedTransform.localPosition;
        Vector3    rotation = cachedTransform.localEulerAngles;

        // When a VehicleControl exists, the rotation of its bar transform is sent instead of the
        // root's.
        if (null != vehicleControl)
            rotation = vehicleControl.bar.transform.localEulerAngles;

        귤.긑 data = new 귤.긑();
        data.raceTime = GameManager.귤().긎();
        data.궼 = position.x;
        data.금 = position.y;
        data.긜 = position.z;
        data.긭 = rotation.x;
        data.귲 = rotation.y;
        data.긥 = rotation.z;
        // The gauge is read through the same local/remote switch, so it is the local value here.
        data.귒 = GetGaugeValue();
        data.flags = (int)GetFlags();

        return data;
    }

    void ApplySyncData(귤.긑 data)
    {        
        Vector3    position = new Vector3(data.궼, data.금, data.긜);
        Vector3    rotation = new Vector3(data.긭, data.귲, data.긥);

        // Each packet restarts the rotation blend from the current pose, so a late packet never
        // snaps the car back.
        targetPosition = position;
        startPosition = cachedTransform.localPosition;
        lerpTime = 0;
        
        targetRotation = Quaternion.Euler(rotation);
        startRotation = cachedTransform.localRotation;

        receivedFlags = (EnRtmPlayerSyncFlag)data.flags;
        receivedGauge = data.귒;
        receivedTime = data.raceTime;
    }

    EnRtmPlayerSyncFlag GetFlags()
    {
        // The local car derives flags from its own state; remote copies return the last received
        // flags.
        if (netEntity.isOwner)
        {
            EnRtmPlayerSyncFlag flags = EnRtmPlayerSyncFlag.NONE;

            if (null != roarCar )
            {
                if (roarCar.귫() > 0)
                {
                    flags |= EnRtmPlayerSyncFlag.LIGHT;
                }

                if (roarCar.그())
                {
                    flags |= EnRtmPlayerSyncFlag.BOOSTER;
                }

                if (roarCar.기() > 0)
                {
                    flags |= EnRtmPlayerSyncFlag.HANDBREAK;
                }
            }

            return flags;
        }
        return receivedFlags;
    }

    public float GetGaugeValue()
    {
        if (null != netEntity && netEntity.isOwner)
        {
            float value = 0;

            // Scaled by 5 for sending; receivers use the received value as is.
            if (null != roarCar)
                value = roarCar.긇() * 5f;

            return value;
        }
        return receivedGauge;
    }

    public float GetRaceTime() 
    {
        if (null != netEntity && netEntity.isOwner)
            return GameManager.귤().긎();
        return receivedTime;
    }

    public void Update()
    {
        if(isFirstUpdate)
        {
            Initialize();
            isFirstUpdate = false;
        }

        // The local car is driven by physics, so only remote copies are smoothed here.
        if (netEntity.isOwner)
            return;

        // lerpTime reaches 1 about 0.33 s after a packet, and the rotation then holds at the
        // target. Position uses SmoothDamp with a 0.1 s smoothing time instead.
        lerpTime += Time.deltaTime * 3;
        cachedTransform.localPosition = Vector3.SmoothDamp(cachedTransform.localPosition, targetPosition, ref smoothVelocity, 0.1f);
        cachedTransform.localRotation = Quaternion.Lerp(startRotation, targetRotation, lerpTime);
    }

    /// <summary>
    /// True only when every bit of flag is set; passing NONE always returns true.
    /// </summary>
    public bool HasFlag(EnRtmPlayerSyncFlag flag)
    {
        return (GetFlags() & flag) == flag;
    }
}
