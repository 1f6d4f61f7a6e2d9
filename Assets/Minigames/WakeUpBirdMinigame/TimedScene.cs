/*
 * Waits duration seconds after each enable, then invokes OnTimerComplete once, so listeners can
 * advance the scene without any input.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;

public class TimedScene : MonoBehaviour
{
    [SerializeField] private float duration = 3f;

    public UnityEvent OnTimerComplete;

    private void OnEnable()
    {
        StartCoroutine(AdvanceAfterTime());
    }

    IEnumerator AdvanceAfterTime()
    {
        yield return new WaitForSeconds(duration);
        OnTimerComplete?.Invoke();
    }
}
