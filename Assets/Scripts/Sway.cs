using UnityEngine;
using DG.Tweening;

public class Sway : MonoBehaviour
{
    [SerializeField] private float swayTime = default;
    [SerializeField] private float targetSway = default;

    // ------ //
    // EVENTS //
    // ------ //
    private void OnEnable(){
        // Killing and zeroing first keeps a re-enable from stacking tweens. It then swings between
        // 0 and targetSway forever.
        transform.DOKill(); // kills any running animation
        transform.SetLocalEulerZ(0); // sets the rotation back to default
        transform.DOLocalRotate(new Vector3(0, 0, targetSway), swayTime).SetLoops(-1, LoopType.Yoyo); // runs animation
    }
}
