/*
 * Loops a drag hint. Each enable snaps the object back to the local x captured in Awake and shows
 * the click sprite. A looping DOTween sequence then slides it moveDistace along local x and back,
 * followed by a holdDelay pause. Enable and disable both kill and drop any existing sequence, so
 * only one loop drives the transform.
 */
using UnityEngine;
using DG.Tweening;

public class ClickAndDragTutorial : MonoBehaviour
{

    [SerializeField] private GameObject clickSprite;
    [SerializeField] private GameObject releaseSprite;
    [SerializeField] private float moveTime = 1f;
    [SerializeField] private float moveDistace;
    [SerializeField] private float holdDelay = 0.5f;

    private Sequence sequence;
    private float startX;

    private void Awake()
    {
        // Captured once, so a loop interrupted mid-move still restarts from the same point.
        startX = transform.localPosition.x;
    }
    private void OnEnable()
    {
        transform.SetLocalX(startX);
        ShowClickSprite();

        if(sequence != null)
        {
            if(sequence.IsPlaying())
            {
                sequence.Kill();
            }

            sequence = null;
        }

        sequence = DOTween.Sequence();

        // With moveTime 1 and holdDelay 0.5, one cycle lasts 1 + 1 + 0.5 = 2.5 seconds: easing out
        // toward the far point and easing in on the way back.
        sequence.Append(transform.DOLocalMoveX(startX + moveDistace, moveTime).SetEase(Ease.OutQuad));
        sequence.Append(transform.DOLocalMoveX(startX, moveTime).SetEase(Ease.InQuad));
        sequence.AppendInterval(holdDelay);
        // A loop count of -1 repeats the sequence until OnDisable or a later OnEnable kills it.
        sequence.SetLoops(-1);
        sequence.Play();
    }

    private void OnDisable()
    {
        if (sequence != null)
        {
            if (sequence.IsPlaying())
            {
                sequence.Kill();
            }

            sequence = null;
        }
    }

    void ShowClickSprite()
    {
        releaseSprite.SetActive(false);
        clickSprite.SetActive(true);
    }

    void ShowReleaseSprite()
    {
        releaseSprite.SetActive(true);
        clickSprite.SetActive(false);
    }
}
