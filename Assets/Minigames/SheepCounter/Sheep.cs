/*
 * A clickable sheep. Until it is clicked, a coroutine punches its z rotation on a repeating timer.
 * A click plays a bleat, shrinks the sprite to zero, disables the collider, plays a particle poof
 * and tells the Dream to count it. The collider's enabled state doubles as the not-yet-counted
 * flag that Dream reads, and Reset restores it.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using DG.Tweening;
using FMODUnity;

public class Sheep : MonoBehaviour
{
    [SerializeField] private ParticleSystem poof;
    [SerializeField] private CapsuleCollider coll;
    [SerializeField] private Transform sheepSprite;
    [SerializeField] private Dream dream;

    [SerializeField] private float shakeDelay = 0.5f;
    [SerializeField] private float shakeCooldown = 4f;
    [SerializeField] private float shakeTime = 0.33f;
    [SerializeField] private float shakePower = 0.5f;
    [SerializeField] private int vibrato = 10;
    [SerializeField, EventRef] string bleet;

    private bool canShake = true;

    public void Reset()
    {
        poof.Clear();
        // Restores the scale that Poof tweens to zero.
        sheepSprite.SetLocalScale(1f);
        coll.enabled = true;
        canShake = true;
        StartCoroutine(Shake());
    }

    private void OnMouseOver()
    {   
    }

    private void OnMouseDown()
    {
        Poof();
        dream.CountSheep();
    }

    public void Poof(bool makeSound = true)
    {   
        // This is what ends the shaking; canShake is left true here, so stopping the coroutine is
        // the only thing that halts the loop.
        StopAllCoroutines();

        if (makeSound) RuntimeManager.PlayOneShot(bleet);

        sheepSprite.DOScale(0, 0.16f).SetEase(Ease.InBack);
        coll.enabled = false;
        poof.Play();

    }

    IEnumerator Shake()
    {
        while (canShake)
        {
            // With defaults, the first shake comes 0.5 s after Reset and each later one 4.5 s
            // after the previous.
            yield return new WaitForSeconds(shakeDelay);
            transform.DOPunchRotation(new Vector3(0, 0, shakePower), shakeTime, vibrato, 1);
            yield return new WaitForSeconds(shakeCooldown);
        }
    }

    public bool HasNotBeenCounted
    {
        // Poof clears coll.enabled and Reset sets it, so this reads true only for a sheep not yet
        // poofed.
        get { return coll.enabled; }
    }

}
