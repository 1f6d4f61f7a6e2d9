/*
 * Shows the menu scene and starts or quits the game after a 0.48 second delay. On each enable it
 * restores room ambience, sets the transition card to black, then fades it out over 3 seconds
 * after a 2 second delay.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class MainMenu : MonoBehaviour
{
    [SerializeField] private Routine routine = default;
    [SerializeField] private GameObject roomAmbience = default;
    [SerializeField] private TransitionCard card = default;

    // ------ //
    // EVENTS //
    // ------ //
    public void StartGame(){
        StartCoroutine(StartAfterDelay());
    }

    // refresh main menu on show
    private void OnEnable(){
        roomAmbience.SetActive(true);

        card.CutToBlack();
        card.FadeOut(3f, 2f);
    }

    private IEnumerator StartAfterDelay(){
        yield return new WaitForSeconds(0.48f);

        // activate the routine
        routine.gameObject.SetActive(true);
        routine.Reset();

        // Hiding the menu comes last, since disabling this object would stop this coroutine.
        this.gameObject.SetActive(false);
    }

    // -- quit -- //
    public void QuitGame(){
        StartCoroutine(QuitAfterDelay());
    }

    private IEnumerator QuitAfterDelay(){
        yield return new WaitForSeconds(0.48f);

        // close the application
        Application.Quit();
    }
}
