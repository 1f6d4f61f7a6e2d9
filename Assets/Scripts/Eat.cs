/*
 * Plays a chewing animation by showing one of eatFrames at a time, stepping chewIndex forward to
 * the last frame (chew down) and back to frame 0 (chew up). Each finished pass plays the chew
 * sound and counts one chew. When chewCount reaches numChews, routine.CompleteTask is called and
 * further input is ignored. Without autoComplete the Down and Up arrows start each pass; with it,
 * OnEnable starts a pass and each pass chains the opposite one after one frame delay. chewIndex
 * and isChewingDown survive disabling, so re-enabling resumes from the current frame, while
 * chewCount starts over.
 */
using System.Collections;
using UnityEngine;
using FMODUnity;

public class Eat : MonoBehaviour
{   
    [SerializeField] private float frameDelay = 0.04167f;
    [SerializeField] private float numChews = 4;
    [SerializeField] private GameObject[] eatFrames = null;
    [SerializeField] private Routine routine = default; // used for spaghetti code -- to notify when chewing is complete
    [SerializeField] private bool autoComplete = default;
    [SerializeField, EventRef] private string chew = default;

    // ------- //
    // SERVICE //
    // ------- //
    private Coroutine chewCoroutine;
    /// <summary>
    /// Built once in Awake and reused for every frame step, so later changes to frameDelay are not
    /// picked up.
    /// </summary>
    private WaitForSeconds wait;
    private int chewIndex;
    /// <summary>
    /// Starts true so the first pass chews down; each pass flips it when it reaches its end frame.
    /// </summary>
    private bool isChewingDown = true;
    private int chewCount;

    // ------ //
    // EVENTS //
    // ------ //
    private void Awake(){
        wait = new WaitForSeconds(frameDelay);
    }

    private void OnEnable(){
        chewCount = 0;

        if(autoComplete){
            if(isChewingDown){
                if(chewCoroutine != null){
                    StopCoroutine(chewCoroutine);
                    chewCoroutine = null;
                }

                chewCoroutine = StartCoroutine(ChewDown());
            }else{
                if(chewCoroutine != null){
                    StopCoroutine(chewCoroutine);
                    chewCoroutine = null;
                }

                chewCoroutine = StartCoroutine(ChewUp());
            }
        }
    }

    private void OnDisable(){
        if(chewCoroutine != null){
            StopCoroutine(chewCoroutine);
            chewCoroutine = null;
        }
    }

    // ------------------
    // EVENTS - Update
    // ------------------
    private void Update(){
        // Once the chew quota is met, key presses do nothing until OnEnable clears chewCount.
        if(chewCount >= numChews) return;

        if(!autoComplete){
            if(isChewingDown){ // isChewingDown
                if(Input.GetKeyDown(KeyCode.DownArrow)){
                    if(chewCoroutine != null){
                        StopCoroutine(chewCoroutine);
                        chewCoroutine = null;
                    }

                    chewCoroutine = StartCoroutine(ChewDown());
                }
            }else{ // isChewingUp
                if(Input.GetKeyDown(KeyCode.UpArrow)){
                    if(chewCoroutine != null){
                        StopCoroutine(chewCoroutine);
                        chewCoroutine = null;
                    }

                    chewCoroutine = StartCoroutine(ChewUp());
                }
            }
        }
    }

    // ------------------------
    // EVENTS - Private Service
    // ------------------------
    private IEnumerator ChewDown(){
        // Advances one frame per wait; with five frames the index goes 0 to 4 in four steps,
        // waiting after the first three only.
        while(chewIndex < eatFrames.Length - 1){ // don't play last frame
            eatFrames[chewIndex].SetActive(false);
            ++chewIndex;

            eatFrames[chewIndex].SetActive(true);

            if(chewIndex >= eatFrames.Length - 1){
                chewIndex = eatFrames.Length - 1;
                isChewingDown = false;

                RuntimeManager.PlayOneShot(chew);

                // Example: with numChews 4, the passes go down, up, down, up, and the fourth pass
                // calls CompleteTask and starts nothing more.
                if(++chewCount >= numChews){
                    routine.CompleteTask(); // spaghetti code -- advances to next task
                    break;
                }

                if(autoComplete){ // chew back up by itself
                    yield return wait;
                    // The chained pass is stored in chewCoroutine so OnDisable can stop it, and
                    // break ends this one.
                    chewCoroutine = StartCoroutine(ChewUp());
                    break;
                }
            }else{
                yield return wait;
            }
        }
    }

    private IEnumerator ChewUp(){
        while(chewIndex > 0){ // play last frame
            eatFrames[chewIndex].SetActive(false);
            --chewIndex;

            eatFrames[chewIndex].SetActive(true);

            if(chewIndex <= 0){
                RuntimeManager.PlayOneShot(chew);
                chewIndex = 0;
                isChewingDown = true;

                if(++chewCount >= numChews){
                    routine.CompleteTask(); // spaghetti code -- advances to next task
                    break;
                }

                if(autoComplete){ // chew back down by itself
                    yield return wait;
                    chewCoroutine = StartCoroutine(ChewDown());
                    break;
                }
            }else{
                yield return wait;
            }
        }
    }
}
