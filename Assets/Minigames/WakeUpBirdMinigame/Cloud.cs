/*
 * A cloud that drifts along local x at speed units per second. When clicked, it steps its sprite
 * frames forward to the last or backward to the first, one every frameDelay seconds, then flips
 * isMorphed. Enabling puts it back at its Awake position showing only the first sprite.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;

public class Cloud : MonoBehaviour
{
    [SerializeField] float frameDelay = 0.04167f;
    [SerializeField] private float speed = 10;
    [SerializeField] private GameObject[] cloudSprites;
    [SerializeField] UnityEvent OnClick;

    private CapsuleCollider coll;
    private bool isMorphed = false;
    private Vector3 origPos;

    private void Awake()
    {
        coll = GetComponent<CapsuleCollider>();
        origPos = transform.localPosition;
    }

    private void OnEnable()
    {   
        transform.localPosition = origPos;

        for(int i = 0;i < cloudSprites.Length;i++)
        {
            if(i == 0)
            {
                cloudSprites[i].SetActive(true);
            }
            else
            {
                cloudSprites[i].SetActive(false);
            }
        }

        isMorphed = false;
        coll.enabled = true;
    }

    private void OnDisable()
    {
        StopAllCoroutines();
    }

    private void Update()
    {
        // Movement continues every frame regardless of clicks; the position is reset only on
        // enable.
        transform.localPosition += new Vector3(speed, 0) * Time.deltaTime;
    }

    private void OnMouseDown()
    {
        StartCoroutine(Morph());
        // OnClick fires as the morph starts, not when it finishes.
        OnClick?.Invoke();
    }

    IEnumerator Morph()
    {
        // The collider stays off until the morph finishes, so clicks during the animation are
        // ignored.
        coll.enabled = false;
        WaitForSeconds wait = new WaitForSeconds(frameDelay);

        if(isMorphed)
        {
            // Backward example with 4 sprites: i runs 2, 1, 0, hiding sprite 3 and showing 2, then
            // 1, then 0. Forward runs i from 1 to 3. Each morph is 3 steps of frameDelay, about
            // 0.125 s at the default.
            for (int i = cloudSprites.Length - 2; i >= 0; i--)
            {
                cloudSprites[i + 1].SetActive(false);
                cloudSprites[i].SetActive(true);
                yield return wait;
            }
        }
        else
        {
            for (int i = 1; i < cloudSprites.Length; i++)
            {
                cloudSprites[i - 1].SetActive(false);
                cloudSprites[i].SetActive(true);
                yield return wait;
            }
        }

        isMorphed = !isMorphed;
        coll.enabled = true;
    }
}
