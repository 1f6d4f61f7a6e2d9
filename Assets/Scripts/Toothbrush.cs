using System.Collections;
using UnityEngine;
using DG.Tweening;
using FMODUnity;

/// <summary>
/// A brush counts each time the brush comes within 0.15 of the edge it is heading for. With
/// numBrushes 8, that means eight edge touches, then the routine advances.
/// </summary>
public class Toothbrush : MonoBehaviour
{
    // example: 1 brush, start at 0 -> right, back to the left at 0, and then one more to the right at 0 = 2 brushes because returning to the left is also a brush
    [SerializeField] private float deltaMod = 0.5f; // how sensitive the mouse is
    private bool isBrushingLeft = true; // track direction of brush
    [SerializeField] private int numBrushes = 8; // number of total brushes before completing
    /// <summary>
    /// Index 0 is the left bound and 1 is the right. The clamp expects index 0 to have the smaller
    /// x.
    /// </summary>
    [SerializeField] private Transform[] constraints = null; // the left and right bounds
    [SerializeField] private Routine routine = default;
    [SerializeField] private bool autoComplete = default;
    [SerializeField, EventRef] private string horridSound = default;

    // ------- //
    // SERVICE //
    // ------- //
    private Coroutine brushCoroutine; // the brush coroutine
    private Camera cam; // to track mouse position
    private bool isAutoBrushing = false; // track when auto brushing is brushing
    private int brushCounter = 0; // track items that are brushed
 
    // ------ //
    // EVENTS //
    // ------ //
    private void Start(){
        cam = Camera.main;
    }

    /// <summary>
    /// This is the only place brushCounter resets, so strokes from separate presses add up within
    /// one enable.
    /// </summary>
    private void Reset(){
        brushCounter = 0;
        
        // add an automatic sequence
        if(autoComplete && !isAutoBrushing){
            // With autoComplete, each enable makes one 0.08 s stroke to the edge opposite the last
            // one, then completes the task.
            if(isBrushingLeft){
                RuntimeManager.PlayOneShot(horridSound);
                // brush to the left initially ending the brushing sequence
                transform
                    .DOLocalMoveX(constraints[0].localPosition.x, 0.08f) // normal speed brushing
                .OnComplete(()=>{
                    isBrushingLeft = false;
                    routine.CompleteTask(); // spaghetti code -- advances to next task
                });
            }else{
                RuntimeManager.PlayOneShot(horridSound);
                // brush to the right initially ending the brushing sequence
                transform
                    .DOLocalMoveX(constraints[1].localPosition.x, 0.08f) // normal speed brushing
                .OnComplete(()=>{
                    isBrushingLeft = true;
                    routine.CompleteTask(); // spaghetti code -- advances to next task
                });
            }
        }
    }

    private void OnEnable(){
        Reset();
    }

    private void OnDisable(){
        if(brushCoroutine != null){
            StopCoroutine(brushCoroutine);
            brushCoroutine = null;
        }
    }

    private void Update(){
        if(!autoComplete){
            if(Input.GetMouseButtonDown(0)){
                // if another coroutine is running, stop it
                if(brushCoroutine != null){
                    StopCoroutine(brushCoroutine);
                    brushCoroutine = null;
                }

                // Each press starts a new drag from the brush's current position. Releasing ends
                // the drag but keeps the count.
                brushCoroutine = StartCoroutine(BrushTeeth());
            }else if(Input.GetMouseButtonUp(0)){
                // if another coroutine is running, stop it
                if(brushCoroutine != null){
                    StopCoroutine(brushCoroutine);
                    brushCoroutine = null;
                }
            }
        }
    }

    // ---------------------
    // Private Service
    // ---------------------
    private IEnumerator BrushTeeth(){
        // where the mouse and toothbrush are relative to each other
        Vector3 startMousePos = cam.ScreenToWorldPoint(Input.mousePosition);
        // Movement is relative to the press point. With deltaMod 0.5, dragging the mouse 2 units
        // moves the brush 1.
        Vector3 startPos = transform.localPosition;

        bool playSound = true; // only play sound on first frame

        while(Input.GetMouseButton(0)){
            // calc difference between initial mouse position and toothbrush start position
            Vector3 deltaMousePos = (cam.ScreenToWorldPoint(Input.mousePosition) - startMousePos) * deltaMod;

            // clamp using delta mouse pos -- mouse moves back and forth
            float targetX = startPos.x + deltaMousePos.x;
            targetX = Mathf.Clamp(targetX, constraints[0].localPosition.x, constraints[1].localPosition.x); // constraint left and right

            // update position
            transform.SetLocalX(targetX);

            // The sound plays once per stroke, after the scaled drag passes 0.2 from the press
            // point. Reaching an edge re-arms it.
            if(playSound){
                if(deltaMousePos.magnitude > 0.2f){ // they've moved the desired magnitude
                    RuntimeManager.PlayOneShot(horridSound);
                    playSound = false;
                }
            }

            // side to side constraints
            if(isBrushingLeft){
                if(Mathf.Abs(constraints[0].localPosition.x - targetX) <= 0.15f){
                    isBrushingLeft = false;
                    playSound = true;

                    if(++brushCounter >= numBrushes){
                        RuntimeManager.PlayOneShot(horridSound);
                        routine.CompleteTask(); // spaghetti code -- advances to next task
                        // Breaking ends the drag even while the button is still held, leaving the
                        // brush at the edge.
                        break;
                    }
                }
            }else{ // constraints right
                if(Mathf.Abs(targetX - constraints[1].localPosition.x) <= 0.15f){
                    // switch brush constraints
                    isBrushingLeft = true;
                    playSound = true;

                    if(++brushCounter >= numBrushes){
                        RuntimeManager.PlayOneShot(horridSound);
                        routine.CompleteTask(); // spaghetti code -- advances to next task
                        break;
                    }
                }
            }

            yield return null;
        }
    }
}
