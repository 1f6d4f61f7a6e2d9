using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using FMODUnity;

/// <summary>
/// Runs the task lists in order and repeats each list loopCounts[i] times. A task stays on until it
/// calls CompleteTask.
/// </summary>
public class Routine : MonoBehaviour
{
    // this will be a manually set order of which tasks occur: this will ultimately control the flow of this experience
    [SerializeField] private GameObject[] tasks_00 = null;
    [SerializeField] private GameObject[] tasks_01 = null;
    [SerializeField] private GameObject[] tasks_02 = null;
    [SerializeField] private GameObject[] tasks_03 = null;
    [SerializeField] private GameObject[] tasks_04 = null;
    [SerializeField] private GameObject[] tasks_05 = null;
    /// <summary>
    /// Needs one entry per task list, six in all. A count of 0 or 1 both play the list once.
    /// </summary>
    [SerializeField] private int[] loopCounts;
    [SerializeField] private GameObject ending = default; // end scene
    [SerializeField] private GameObject outsideTone = default; // outside tone for the end scene

    // ------- //
    // SERVICE //
    // ------- //
    private int taskIndex = -1; // track task loop context
    [SerializeField] private int loopIndex; // track loops that also contain their own contexts
    private int numLoops; // the count of current loops per list
    private GameObject[][] taskLoops; // context
    [SerializeField, EventRef] private string snap = default; // towel ring snap

    // ------ //
    // EVENTS //
    // ------ //
    private void Awake(){
        // combine the lists into one list for looping
        taskLoops = new GameObject[][]{
            tasks_00,
            tasks_01,
            tasks_02,
            tasks_03,
            tasks_04,
            tasks_05
        };
    }

    public void Reset(){
        // reset all to zero
        loopIndex = 0;
        // Starting at -1 makes the AdvanceTask call below land on index 0.
        taskIndex = -1;
        numLoops = 0;
        AdvanceTask();
    }

    // ------------
    // Service
    // ------------
    private void AdvanceTask(){
        // check to see if loops need to advance
        if(++taskIndex >= taskLoops[loopIndex].Length){ // check current loop context first item: -1
            // new item
            taskIndex = 0;

            // new loop -- if loop still going
            if(++numLoops >= loopCounts[loopIndex]){
                // With 3 tasks and a count of 2, tasks 0,1,2,0,1,2 run before the next list. Every
                // list needs at least one task.
                numLoops = 0;
                ++loopIndex;
            }
        }
        
        // check to see if we're at the end of routine
        if(loopIndex < taskLoops.Length){
            // advance current task
            taskLoops[loopIndex][taskIndex].SetActive(true);
        }else{
            // After the last list, loopIndex equals taskLoops.Length, so the ending plays instead
            // of a task.
            RuntimeManager.PlayOneShot(snap);

            ending.SetActive(true); // end when all tasks have been completed: loop is finished now
            outsideTone.SetActive(true); // turn on outside tone once this is done
        }
    }

    public void CompleteTask(){
        StartCoroutine(AdvanceTaskAfterDelay()); // spaghetti code -- a task will notify this class when complete: It's like a free form to-do list with a timer
    }

    private IEnumerator AdvanceTaskAfterDelay(){
        // The finished task stays visible for 0.2 s.
        yield return new WaitForSeconds(0.2f);

        // turn off previous task and advance to a new one
        taskLoops[loopIndex][taskIndex].SetActive(false);
        
        // The indexes still point at the finished task, so the disable above must happen before
        // advancing.
        AdvanceTask();
    }
}
