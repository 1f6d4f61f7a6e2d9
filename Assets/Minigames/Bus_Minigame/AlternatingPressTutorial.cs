/*
 * Shows a tutorial prompt that alternates between a down-arrow sprite and an up-arrow sprite. Only
 * the sprite currently shown reacts to its matching key; a press hides it, and after showDelay the
 * other sprite appears and the expected key flips. isShowingDown holds which key is expected and
 * is reset from isDownShowingAtStart on every enable.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class AlternatingPressTutorial : MonoBehaviour
{
    [SerializeField] private SpriteRenderer keyDown;
    [SerializeField] private SpriteRenderer keyUp;
    [SerializeField] private bool isDownShowingAtStart = true;
    [SerializeField] private float showDelay = 0.12f;

    private bool isShowingDown = false;
    private Coroutine showKeyCoroutine;

    private void OnEnable()
    {
        // Re-seeding on each enable restarts the prompt from the configured key, not from where it
        // stopped.
        isShowingDown = isDownShowingAtStart;

        if(isShowingDown)
        {
            keyDown.enabled = true;
            keyUp.enabled = false;
        }
        else
        {
            keyDown.enabled = false;
            keyUp.enabled = true;
        }
    }

    private void OnDisable()
    {
        if(showKeyCoroutine != null)
        {
            StopCoroutine(showKeyCoroutine);
            showKeyCoroutine = null;
        }
    }

    private void Update()
    {
        if(isShowingDown)
        {
            // Checking keyDown.enabled stops a repeat press during the showDelay gap from starting
            // a second coroutine, because the sprite stays hidden until the coroutine shows the
            // next one.
            if(keyDown.enabled && Input.GetKeyDown(KeyCode.DownArrow))
            {
                keyDown.enabled = false;
                StartCoroutine(ShowNextKeyAfterDelay());
            }
        }
        else
        {
            if(keyUp.enabled && Input.GetKeyDown(KeyCode.UpArrow))
            {
                keyUp.enabled = false;
                StartCoroutine(ShowNextKeyAfterDelay());
            }
        }
    }

    IEnumerator ShowNextKeyAfterDelay()
    {
        yield return new WaitForSeconds(showDelay);

        // isShowingDown still names the key just pressed, so the opposite sprite is shown before
        // the flag flips. Until then Update keeps testing the same key against a hidden sprite,
        // which ignores it.
        if (isShowingDown)
        {
            keyUp.enabled = true;
        }
        else
        {
            keyDown.enabled = true;
        }

        isShowingDown = !isShowingDown;
    }
}
