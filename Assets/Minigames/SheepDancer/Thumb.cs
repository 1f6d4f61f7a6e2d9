/*
 * Runs the swipe-up minigame. A mouse press starts CheckForSwipe, which watches how far the cursor
 * rises in world space. When it rises swipeUpDelta within a swipeUpTime window, the thumb rotates
 * up, a sound plays and the posts cycle. Releasing the button rotates the thumb back, and the next
 * swipe is allowed only when that tween finishes. Posts move between three markers (0 waiting, 1
 * shown, 2 leaving), and after numSwipes swipes the Routine is told the task is complete. With
 * autoComplete, input is ignored and one swipe is triggered automatically on enable.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using DG.Tweening;
using FMODUnity;

public class Thumb : MonoBehaviour
{

    [SerializeField] private float swipeUpRotation;
    [SerializeField] private float swipeUpDelta;
    [SerializeField] private float swipeUpTime;
    [SerializeField] private Transform[] posts;
    [SerializeField] private Transform[] postPositions;
    [SerializeField] private float numSwipes;
    [SerializeField] private Routine routine;
    [SerializeField] private bool autoComplete;

    [SerializeField, EventRef] private string swipeSound;

    private bool isThumbDown = false;
    private bool hasSwipeCompleted = false;
    private Camera cam;
    private Coroutine swipeCoroutine;

    /// <summary>
    /// Index into posts of the post currently shown at postPositions[1].
    /// </summary>
    private int activePostIndex = 0;

    private int swipeCounter = 0;

    private void Start()
    {
        cam = Camera.main;
    }

    private void OnEnable()
    {
        Reset();
    }

    private void OnDisable()
    {
        if(swipeCoroutine != null)
        {
            StopCoroutine(swipeCoroutine);
            swipeCoroutine = null;
        }

        transform.DOKill();
    }

    private void Reset()
    {
        if (swipeCoroutine != null)
        {
            StopCoroutine(swipeCoroutine);
            swipeCoroutine = null;
        }

        transform.DOKill();

        // Picks a random post to show first; every other post waits at postPositions[0].
        activePostIndex = Random.Range(0, posts.Length);

        for (int i = 0;i < posts.Length;i++)
        {
            if (i == activePostIndex)
            {
                posts[i].localPosition = postPositions[1].localPosition;
            }
            else
            {
                posts[i].localPosition = postPositions[0].localPosition;
            }
        }

        transform.SetLocalEulerZ(0);

        isThumbDown = false;
        hasSwipeCompleted = false;
        swipeCounter = 0;

        if (autoComplete)
            StartCoroutine(SwipeAfterDelay());
    }

    private void Update()
    {
        // In auto mode, Reset has already started SwipeAfterDelay, so mouse input is skipped
        // entirely.
        if (autoComplete)
        {
            return;
        }

        // isThumbDown stays true from the press until ResetThumb's rotate-back tween completes, so
        // presses during that return are ignored.
        if(!isThumbDown)
        {
            if(Input.GetMouseButtonDown(0))
            {
                if(swipeCoroutine != null)
                {
                    StopCoroutine(swipeCoroutine);
                    swipeCoroutine = null;
                }
                swipeCoroutine = StartCoroutine(CheckForSwipe());
            }
        }
        else if(isThumbDown)
        {
            if(Input.GetMouseButtonUp(0))
            {
                ResetThumb();
            }
        }
    }

    private IEnumerator CheckForSwipe()
    {
        isThumbDown = true;

        // Each pass opens a fresh window at the current cursor. If the cursor does not rise
        // swipeUpDelta world units within swipeUpTime seconds, the start point is re-sampled and
        // the check begins again.
        while(!hasSwipeCompleted)
        {
            Vector3 startMousePos = cam.ScreenToWorldPoint(Input.mousePosition);

            for (float elapsed = 0; elapsed < swipeUpTime; elapsed += Time.deltaTime)
            {
                Vector3 delta = cam.ScreenToWorldPoint(Input.mousePosition) - startMousePos;

                // Example: with swipeUpDelta 1, a cursor moving from y 2.0 to y 3.1 inside the
                // window counts as a swipe.
                if (delta.y >= swipeUpDelta)
                {
                    SwipeThumb();
                    break;
                }

                yield return null;
            }
        }

    }

    private void SwipeThumb()
    {
        RuntimeManager.PlayOneShot(swipeSound);
        hasSwipeCompleted = true;
        // Kills any rotate-back tween still running before rotating up.
        transform.DOKill();
        transform.DOLocalRotate(new Vector3(0, 0, swipeUpRotation), swipeUpTime);

        AdvancePosts();
    }

    private void ResetThumb()
    {
        if (swipeCoroutine != null)
        {
            StopCoroutine(swipeCoroutine);
            swipeCoroutine = null;
        }
        transform.DOKill();
        // The flags are cleared only when the return rotation completes, which takes half of
        // swipeUpTime.
        transform.DOLocalRotate(new Vector3(0, 0, 0), swipeUpTime / 2).OnComplete(() => { hasSwipeCompleted = false; isThumbDown = false; });
    }

    private void AdvancePosts()
    {

        // The shown post slides to the exit marker. At the same time the next post, wrapping to
        // index 0 after the last, is placed at the waiting marker and slides into view, both over
        // swipeUpTime.
        posts[activePostIndex].DOLocalMove(postPositions[2].localPosition, swipeUpTime);

        activePostIndex++;

        if (activePostIndex >= posts.Length)
            activePostIndex = 0;

        Transform incomingPost = posts[activePostIndex];
        incomingPost.localPosition = postPositions[0].localPosition;
        incomingPost.DOLocalMove(postPositions[1].localPosition, swipeUpTime);

        IncrementSwipes();
    }

    void IncrementSwipes()
    {
        swipeCounter++;

        // The int counter is compared with the float numSwipes; with numSwipes 3, the third swipe
        // and any after it call CompleteTask.
        if (swipeCounter >= numSwipes)
            routine.CompleteTask();
    }

    IEnumerator SwipeAfterDelay()
    {
        yield return new WaitForSeconds(.1f);
        SwipeThumb();
    }
}
