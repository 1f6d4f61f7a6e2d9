/*
 * Drives the alpha of this object's sprite: CutToBlack sets it fully opaque at once, and FadeOut
 * tweens it linearly to zero after a delay.
 */
using UnityEngine;
using DG.Tweening;

public class TransitionCard : MonoBehaviour
{
    // ------- //
    // SERVICE //
    // ------- //
    SpriteRenderer spriteRenderer;

    // ------ //
    // EVENTS //
    // ------ //
    private void Awake(){
        spriteRenderer = GetComponent<SpriteRenderer>();
    }

    // black img
    public void CutToBlack(){
        // for starting game only: bug
        if(spriteRenderer == null){ 
            // Fetched here if Awake has not yet run, as when another object's OnEnable calls this
            // first.
            spriteRenderer = GetComponent<SpriteRenderer>();
        }

        spriteRenderer.SetAlpha(1);
    }

    public void FadeOut(float time, float delay){
        spriteRenderer.DOFade(0, time)
                      .SetDelay(delay)
                      .SetEase(Ease.Linear);
    }
}
