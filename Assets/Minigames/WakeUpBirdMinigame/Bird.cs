/*
 * A clickable bird for the wake-up minigame. Until clicked, it shakes on a repeating timer. A
 * click, or a direct Tweet call, plays a tweet and shows the open-beak sprite. It then runs a jump
 * sequence that rises and falls back to the original height, closes the beak partway and toggles
 * between its normal rotation and flippedRotation. The collider is off for the jump and comes back
 * when the sequence completes, so clicks cannot overlap a jump. Enabling resets the flip, beak and
 * shake; disabling kills the sequence, coroutines and tweens.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using FMODUnity;
using DG.Tweening;
using UnityEngine.Events;

public class Bird : MonoBehaviour
{
    [SerializeField] float jumpHeight;
    [SerializeField] float jumpTime = 0.33f;
    [SerializeField] float fallTime = 0.66f;
    [SerializeField] float flipDelay = 0.16f;
    [SerializeField] float flipTime = 0.24f;
    [SerializeField] float closeBeakDelay = 0.33f;
    [SerializeField] Vector3 flippedRotation;
    [SerializeField] GameObject[] birdSprites;
    [SerializeField, EventRef] string birdTweet;
    [SerializeField] UnityEvent OnClick;

    [SerializeField] private float shakeDelay = 0.5f;
    [SerializeField] private float shakeCooldown = 4f;
    [SerializeField] private float shakeTime = 0.33f;
    [SerializeField] private float shakePower = 0.5f;
    [SerializeField] private int vibrato = 10;

    private bool canShake = true;
    private bool isFlipped = false;
    /// <summary>
    /// Captured in Awake so every jump rises from and returns to the same height.
    /// </summary>
    private Vector3 origLocalPos = new Vector3();
    Sequence jumpSeq;
    CapsuleCollider coll;

    private void Awake()
    {
        origLocalPos = transform.localPosition;
        coll = GetComponent<CapsuleCollider>();
    }

    private void OnEnable()
    {
        canShake = true;
        isFlipped = false;
        transform.SetLocalEulerY(0);
        coll.enabled = true;

        CloseBeak();

        StartCoroutine(Shake());
    }

    private void OnDisable()
    {
        if (jumpSeq != null)
        {
            if (jumpSeq.IsPlaying())
            {
                jumpSeq.Kill();
            }

            jumpSeq = null;
        }
        StopAllCoroutines();
        transform.DOKill();
    }

    private void OnMouseDown()
    {
        Tweet();
    }

    public void Tweet()
    {   
        canShake = false;

        // Ends the shake loop; canShake is cleared as well, so the loop would not continue anyway.
        StopAllCoroutines();

        RuntimeManager.PlayOneShot(birdTweet);

        jumpSeq = DOTween.Sequence();
        coll.enabled = false;
        Vector3 rotateAngle;

        // Tweets alternate targets: the first rotates to flippedRotation, the second back to zero,
        // and so on.
        if (isFlipped)
            rotateAngle = Vector3.zero;
        else
            rotateAngle = flippedRotation;

        isFlipped = !isFlipped;

        birdSprites[0].gameObject.SetActive(false);
        birdSprites[1].gameObject.SetActive(true);

        // Killing the transform's tweens and zeroing world z removes any shake punch still running
        // before the jump begins.
        transform.DOKill();

        transform.SetEulerZ(0);

        // The InBack ease gets half of DOTween's default overshoot, giving a smaller dip before
        // the rise.
        jumpSeq.Append(transform.DOLocalMoveY(origLocalPos.y + jumpHeight, jumpTime).SetEase(Ease.InBack, DOTween.defaultEaseOvershootOrAmplitude * 0.5f));
        jumpSeq.Append(transform.DOLocalMoveY(origLocalPos.y, fallTime));
        // Insert positions are absolute times from the sequence start. With defaults, the rotation
        // starts at 0.16 s and lasts 0.24 s, and the beak closes at 0.33 s, all within the 0.33 s
        // rise plus 0.66 s fall.
        jumpSeq.InsertCallback(closeBeakDelay, CloseBeak);
        jumpSeq.Insert(flipDelay, transform.DOLocalRotate(rotateAngle, flipTime));
        jumpSeq.OnComplete(() => coll.enabled = true);

        // Listeners hear about the click immediately, not when the jump ends.
        OnClick?.Invoke();
    }

    void CloseBeak()
    {
        birdSprites[0].gameObject.SetActive(true);
        birdSprites[1].gameObject.SetActive(false);
    }

    IEnumerator Shake()
    {
        while (canShake)
        {
            yield return new WaitForSeconds(shakeDelay);
            transform.DOPunchRotation(new Vector3(0, 0, shakePower), shakeTime, vibrato, 1);
            yield return new WaitForSeconds(shakeCooldown);
        }
    }
}
