/*
 * A buzzing alarm clock for a task. On enable it flashes the time display and repeats the alarm
 * sound until TurnOff is called. TurnOff shows the button pressed, leaves the display lit and
 * reports the task done to the Routine. The Coroutine handle is kept so that a re-enable or
 * TurnOff can stop the flashing started earlier.
 */
using DG.Tweening;
using FMODUnity;
using System.Collections;
using UnityEngine;

public class AlarmClock : MonoBehaviour
{
    [SerializeField] private GameObject time;
    [SerializeField] private float buttonPressTime = 0.33f;
    [SerializeField] private float buttonDefaultY;
    [SerializeField] private float buttonPressedY;
    [SerializeField] private GameObject buttonUp;
    [SerializeField] private GameObject buttonDown;
    [SerializeField] private Routine routine;
    [SerializeField, EventRef] private string alarmSound;
    [SerializeField, EventRef] private string buttonPress;

    private bool isBuzzing = true;
    public bool IsBuzzing { get { return isBuzzing; } }
    private Coroutine textFlash;

    private void OnEnable()
    {
        Reset();
    }

    private void Reset()
    {
        isBuzzing = true;
        if (textFlash != null)
        {
            StopCoroutine(textFlash);
            textFlash = null;
        }
        textFlash = StartCoroutine(FlashText());
        buttonUp.SetActive(true);
        buttonDown.SetActive(false);
    }

    IEnumerator FlashText()
    {
        RuntimeManager.PlayOneShot(alarmSound, Vector3.zero);
        // The wait object is reused. Every 0.3 s the display toggles, and the sound plays each
        // time the display reappears, so the alarm repeats every 0.6 s.
        WaitForSeconds wait = new(0.3f);
        while (true)
        {
            yield return wait;
            time.SetActive(!time.gameObject.activeInHierarchy);
            if (time.gameObject.activeInHierarchy)
            {
                RuntimeManager.PlayOneShot(alarmSound, Vector3.zero);
            }
        }
    }

    public void TurnOff()
    {
        Debug.Log("Turn Off");

        RuntimeManager.PlayOneShot(buttonPress, Vector3.zero);

        buttonUp.SetActive(false);
        buttonDown.SetActive(true);
        isBuzzing = false;
        if (textFlash != null)
        {
            StopCoroutine(textFlash);
            textFlash = null;
        }
        // Shown after the coroutine stops, so the display cannot be left hidden mid-flash.
        time.gameObject.SetActive(true);

        routine.CompleteTask();
    }
}
