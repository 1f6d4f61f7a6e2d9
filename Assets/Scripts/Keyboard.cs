using System.Collections;
using UnityEngine;
using DG.Tweening;
using FMODUnity;
using TMPro;

/// <summary>
/// Types the short email one character per keystroke, or every autoTypeDelay seconds when
/// autoComplete is on. It alternates arms and notifies the routine once after the last character.
/// </summary>
public class Keyboard : MonoBehaviour
{
    // Inspector
    [SerializeField] private Transform leftArm = default;
    [SerializeField] private Transform rightArm = default;
    [SerializeField] private Transform[] leftArmPoints = default;
    [SerializeField] private Transform[] rightArmPoints = default;
    [SerializeField] private float armMoveSpeed = 0.16f; // originally: 0.16f
    private bool moveLeftArm = true;

    [SerializeField] private float textCompletionAtStart = default; // what percentage of the text should be completed when the user starts

    [SerializeField] private float autoTypeDelay = 0.2f; // number of seconds until it types
    [SerializeField] private bool autoComplete = default;
    [SerializeField, EventRef] private string keyPress = default;

    // ------- //
    // SERVICE //
    // ------- //
    private int currentLeftArmPoint;
    private int currentRightArmPoint;

    private int textIndex;
    private Coroutine autoTypeCoroutine; // the auto type coroutine

    [SerializeField] private TextMeshPro textMesh = default;

    [SerializeField] private Routine routine = default; // used for spaghetti code -- to notify when typing is complete
    
    private const string emailShort = "Hi Oliver,\n\nCould I book a meeting with you next Wednesday?\n\nPlease let me know ASAP\n\n Thanks,\nBradatro.";
    private const string emailLong = "Hello Louisa,\n\nCould you send me the report that went around last quarter?\n\nI was supposed to be CC'd on it, but for some reason I wasn't.\n\nI asked Oliver from the sales team but he told me that he no longer had a copy and that I should check with you.\n\nAny help would really be appreciated Thanks Louisa\n\nBradatro.";

    // ------ //
    // EVENTS //
    // ------ //
    private void OnEnable(){
        Reset();
    }

    /// <summary>
    /// Runs on every enable. The start index is Length - 1 scaled by textCompletionAtStart and
    /// truncated. With 0.5 and a 101-character text, 50 characters show and typing resumes at index
    /// 50.
    /// </summary>
    private void Reset(){
        // clear the text
        textMesh.text = "";

        // compute current index
        textIndex = (int)((emailShort.Length - 1) * textCompletionAtStart);

        // render the text up until what it should be
        if(textIndex > 0){
            textMesh.text = emailShort.Substring(0, textIndex);
        }

        // type
        if(autoComplete){
            autoTypeCoroutine = StartCoroutine(AutoType());
        }
    }

    private void Update() {
        if(!autoComplete){
            if(Input.anyKeyDown){
                // Any key counts except mouse buttons and arrow keys. Each press moves one arm and
                // adds one character.
                if(!Input.GetMouseButtonDown(0) && !Input.GetMouseButtonDown(1) && !Input.GetMouseButtonDown(2)){
                    if(!Input.GetKeyDown(KeyCode.UpArrow) && !Input.GetKeyDown(KeyCode.DownArrow) && !Input.GetKeyDown(KeyCode.LeftArrow) && !Input.GetKeyDown(KeyCode.RightArrow)){
                        MoveArm();
                        Type();
                    }
                }
            }
        }
    }

    // ---------------------
    // Private - Type
    // ---------------------
    private IEnumerator AutoType(){
        while(true){
            MoveArm();
            Type();
            yield return new WaitForSeconds(autoTypeDelay);
        }
    }

    // ---------------
    // Private Service
    // ---------------
    private void MoveArm(){
        Transform point;
        int pointCounter = 0;

        if(moveLeftArm){
            // Each arm needs at least two points, because the draw repeats until it differs from
            // the previous point. The saved index starts at 0, so the first draw never picks point
            // 0.
            do{
                pointCounter = Random.Range(0, leftArmPoints.Length);
            }while(pointCounter == currentLeftArmPoint); // don't create two piont

            // get point and save it
            point = leftArmPoints[pointCounter];
            currentLeftArmPoint = pointCounter;

            // do path
            leftArm.DOKill(); // kill the running animation
            // The kill above makes a fast keystroke restart the arm from wherever it is, so two
            // moves never run at once.
            leftArm.DOMove(point.position, armMoveSpeed); // speed of arm typing
        }else{
            do{
                pointCounter = Random.Range(0, rightArmPoints.Length);
            }while(pointCounter == currentRightArmPoint); // don't create two piont

            // get point and save it
            point = rightArmPoints[pointCounter];
            currentRightArmPoint = pointCounter;
            
            // do path
            rightArm.DOKill(); // kill the running animation
            rightArm.DOMove(point.position, armMoveSpeed); // speed of arm typing
        }

        // The arms take turns, so the next call moves the other one.
        moveLeftArm = !moveLeftArm;
    }

    private void Type(){
        // Once every character is shown, further calls do nothing, so CompleteTask fires only once
        // per enable.
        if(textIndex < emailShort.Length){ // limit to size of text

            // Play typing sfx
            RuntimeManager.PlayOneShot(keyPress);

            // add the character the index is pointing to into the next string location
            textMesh.text += emailShort[textIndex].ToString();
            
            // update text index
            if(++textIndex >= emailShort.Length){
                // This is null when typing by hand. When auto typing, stopping it ends AutoType,
                // which otherwise loops forever.
                if(autoTypeCoroutine != null) StopCoroutine(autoTypeCoroutine);
                routine.CompleteTask(); // spaghetti code -- advances to next task
            }
        }
    }
}
