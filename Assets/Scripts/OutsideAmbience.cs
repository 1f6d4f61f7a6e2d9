using UnityEngine;
using FMODUnity; // for switch events
using DG.Tweening;

// this script lerps in and out the wind and general outside ambience
public class OutsideAmbience : MonoBehaviour
{
    private StudioEventEmitter eventEmitter;

    private void Awake(){
        // Needs a StudioEventEmitter on the same object.
        eventEmitter = GetComponent<StudioEventEmitter>();
    }

    // used for main menu. When player starts game, this goes to zero
    private void OnDisable(){
        // Any disable, such as returning to the menu, sets "Outside" back to 0. GoOutside sets it
        // to 1.
        eventEmitter.SetParameter("Outside", 0);
    }

    public void GoOutside(){
        eventEmitter.SetParameter("Outside", 1);
    }
}
