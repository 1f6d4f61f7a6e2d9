/*
 * Flips the object's local z rotation between startRotation and targetRotation every holdTime
 * seconds, in a coroutine started on enable.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class TutorialRotate : MonoBehaviour
{
    [SerializeField] private float holdTime = 1f;
    [SerializeField] private float startRotation;
    [SerializeField] private float targetRotation;

    private bool isRotated = false;
    private void OnEnable()
    {
        StartCoroutine(Rotate());
    }

    IEnumerator Rotate()
    {
        transform.SetLocalEulerZ(startRotation);
        while(true)
        {
            
            yield return new WaitForSeconds(holdTime);

            // isRotated records which angle is showing, so each pass sets the other one.
            if(isRotated)
            {
                transform.SetLocalEulerZ(startRotation);
            }
            else
            {
                transform.SetLocalEulerZ(targetRotation);
            }

            isRotated = !isRotated;
        }
    }
}
