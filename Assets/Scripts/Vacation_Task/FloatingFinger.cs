/*
 * A finger that swings side to side until Space is pressed, then lowers onto the alarm clock.
 * While it presses, a coroutine checks an overlap sphere each frame and turns the clock off on any
 * hit. When the down tween ends, the finger rises again only if the clock still buzzes. isPressing
 * gates both the swing and the check.
 */
using DG.Tweening;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class FloatingFinger : MonoBehaviour
{
    [SerializeField] private float pressTime = 0.33f;
    [SerializeField] private float holdDelay = 0.16f;
    [SerializeField] private float raiseTime = 0.66f;
    [SerializeField] private Vector3 startPos;
    [SerializeField] private float speed;
    [SerializeField] private float minX;
    [SerializeField] private float maxX;
    [SerializeField] private float upY;
    [SerializeField] private float pressedY;
    [SerializeField] private Transform collisionPoint;
    [SerializeField] private float collisionRadius = 0.57f;
    [SerializeField] private AlarmClock alarmClock;
    [SerializeField] private bool autoComplete;

    private float timer;
    private bool isPressing;

    private void OnEnable()
    {
        Reset();
    }

    private void Reset()
    {
        isPressing = false;
        transform.SetLocalY(upY);
        if (autoComplete)
        {
            PressDown();
        }
    }

    private void Update()
    {
        if (!autoComplete && !isPressing)
        {
            timer += Time.deltaTime;
            // The sine is mapped to 0..1, so x sweeps between minX and maxX: speed * timer of 0
            // gives the midpoint, pi/2 gives maxX and 3pi/2 gives minX.
            float xPos = Mathf.Lerp(minX, maxX, ((Mathf.Sin(speed * timer) + 1) / 2f));
            transform.SetLocalX(xPos);

            CheckForInput();
        }
    }

    private void CheckForInput()
    {
        if (Input.GetKeyDown(KeyCode.Space))
        {
            PressDown();
        }
    }

    public void PressDown()
    {
        isPressing = true;
        transform.DOLocalMoveY(pressedY, pressTime).OnComplete(CheckForRaise);
        StartCoroutine(CheckForButtonPress());
    }

    IEnumerator CheckForButtonPress()
    {
        while (isPressing)
        {
            // No layer mask is given, so any collider within the radius counts.
            var hits = Physics.OverlapSphere(collisionPoint.position, collisionRadius);
            if (hits.Length != 0)
            {
                alarmClock.TurnOff();
                break;
            }
            yield return null;
        }
    }

    void CheckForRaise()
    {
        if (alarmClock.IsBuzzing)
        {
            // isPressing clears only after the raise, which ends the overlap polling and resumes
            // the swing. If the clock was turned off, the finger stays down.
            transform.DOLocalMoveY(upY, raiseTime).SetDelay(holdDelay).OnComplete(() => isPressing = false);
        }

    }

    private void OnDrawGizmos()
    {
        Gizmos.DrawWireSphere(collisionPoint.position, collisionRadius);
    }
}
