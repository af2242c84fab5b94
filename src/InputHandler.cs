/*
 * Subscribes to the static FingerGestures events while the component is enabled, and logs taps,
 * swipes and stationary fingers. OnEnable and OnDisable must stay paired so that the static events
 * never keep a handler of a disabled or destroyed object. Stationary tracking holds the index of
 * one finger at a time: the finger claims it at begin and releases it at end.
 */
using UnityEngine;

/// <summary>
/// This example script demonstrates how you can register for FingerGestures events and handle them
/// </summary>
public class InputHandler : MonoBehaviour
{
    void OnEnable()
    {
        // register to the FingerGestures events
        FingerGestures.OnTap += FingerGestures_OnTap;
        FingerGestures.OnSwipe += FingerGestures_OnSwipe;
        FingerGestures.OnFingerStationaryBegin += FingerGestures_OnFingerStationaryBegin;
        FingerGestures.OnFingerStationary += FingerGestures_OnFingerStationary;
        FingerGestures.OnFingerStationaryEnd += FingerGestures_OnFingerStationaryEnd;
    }

    void OnDisable()
    {
        // unregister from the FingerGestures events
        FingerGestures.OnTap -= FingerGestures_OnTap;
        FingerGestures.OnSwipe -= FingerGestures_OnSwipe;
        FingerGestures.OnFingerStationaryBegin -= FingerGestures_OnFingerStationaryBegin;
        FingerGestures.OnFingerStationary -= FingerGestures_OnFingerStationary;
        FingerGestures.OnFingerStationaryEnd -= FingerGestures_OnFingerStationaryEnd;
    }

    void FingerGestures_OnTap( Vector2 fingerPos, int tapCount )
    {
        Debug.Log( "Tap event captured" );
        
        // The object found by PickObject at the tap position is logged only when it is not null;
        // otherwise only the capture message appears.
        var picked = FingerGestures.PickObject( fingerPos );
        if( picked != null )
            Debug.Log( picked + " was tapped" );
    }

    void FingerGestures_OnSwipe( Vector2 startPos, float signedAngle, float distance, float velocity )
    {
        Debug.Log( "Swipe event captured. Angel = " + signedAngle + " , distance = " + distance + " , velocity = " + velocity );
    }
   

    /// <summary>
    /// -1 means no finger is tracked. The first finger to become stationary is kept until its own
    /// end event, and begin events from other fingers are ignored meanwhile.
    /// </summary>
    int stationaryFingerIndex = -1;
    void FingerGestures_OnFingerStationaryBegin( int fingerIndex, Vector2 fingerPos )
    {
        // only care about at most 1 finger stationary at a time
        if( stationaryFingerIndex != -1 )
            return;

        stationaryFingerIndex = fingerIndex;
    }

    void FingerGestures_OnFingerStationary( int fingerIndex, Vector2 fingerPos, float elapsedTime )
    {
        Debug.Log( "Stationary event captured since " + elapsedTime );
    }

    void FingerGestures_OnFingerStationaryEnd( int fingerIndex, Vector2 fingerPos, float elapsedTime )
    {
        // Only the tracked finger's end event frees the slot, so an end from an ignored finger
        // leaves tracking unchanged.
        if( fingerIndex == stationaryFingerIndex )
            stationaryFingerIndex = -1;
    }
}
