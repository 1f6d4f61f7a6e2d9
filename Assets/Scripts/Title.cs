using UnityEngine;
using DG.Tweening;

// just a silly tree sway animation
public class Title : MonoBehaviour
{
    private void Start(){
        // Rocks between the starting angle and -6 degrees on Z every 4 s, forever.
        transform.DOLocalRotate(new Vector3(0, 0, -6), 4f).SetEase(Ease.Linear).SetLoops(-1, LoopType.Yoyo);
    }
}
