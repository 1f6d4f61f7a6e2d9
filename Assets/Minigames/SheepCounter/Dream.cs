/*
 * Counts sheep for the sheep-counting minigame. Each clicked Sheep calls CountSheep; when the
 * count reaches sheepCount, every sheep not yet counted is poofed and the Routine is told the task
 * is complete. With autoComplete set, AutoDream does the counting on its own.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class Dream : MonoBehaviour
{
    [SerializeField] private Sheep[] sheep;
    [SerializeField] private Routine routine;
    [SerializeField] private bool autoComplete;
    [SerializeField] private int sheepCount = 4;
    private int numSheep = 0;

    void Reset()
    {
        // Resetting each sheep also re-enables its collider and restarts its shake loop, which
        // makes a re-enabled dream playable again.
        numSheep = 0;
        foreach (Sheep s in sheep)
            s.Reset();
    }

    private void OnEnable()
    {
        Reset();
        if(autoComplete) StartCoroutine(AutoDream());
    }

    public void CountSheep(bool isAutoDream = false)
    {
        numSheep++;
        if (numSheep >= sheepCount)
        {
            foreach (var s in sheep)
                {
                    // HasNotBeenCounted reads the sheep's collider, which Poof disables, so sheep
                    // already clicked are skipped.
                    if (s.HasNotBeenCounted)
                    {
                        if (isAutoDream && s == sheep[0])
                            s.Poof();
                        else
                            s.Poof();
                    }   
                }
                
            routine.CompleteTask();
        }
    }

    public IEnumerator AutoDream()
    {
        yield return new WaitForSeconds(0.06f);

        // After one 0.06 s wait, every count happens within the same frame; the loop ends once
        // numSheep reaches sheepCount.
        do
        {
            CountSheep(isAutoDream:true);

        } while (numSheep < sheepCount);
    }

}
