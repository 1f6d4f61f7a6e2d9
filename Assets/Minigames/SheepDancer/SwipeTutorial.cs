/*
 * Loops an upward swipe hint. Each enable returns the object to the local y captured in Awake. A
 * looping DOTween sequence then shows the click sprite, moves up by moveDistace, switches to the
 * release sprite and glides back down, pausing holdDelay before repeating. Any existing sequence
 * is killed on enable and on disable, so only one drives the transform.
 */
using UnityEngine;
using DG.Tweening;

public class SwipeTutorial : MonoBehaviour
{

    [SerializeField] private GameObject clickSprite;
    [SerializeField] private GameObject releaseSprite;
    [SerializeField] private float moveTime = 1f;
    [SerializeField] private float moveDistace;
    [SerializeField] private float holdDelay = 0.5f;

    private Sequence sequence;
    private float startY;

    private void Awake()
    {
        startY = transform.localPosition.y;
    }
    private void OnEnable()
    {
        transform.SetLocalY(startY);

        if (sequence != null)
        {
            if (sequence.IsPlaying())
            {
                sequence.Kill();
            }

            sequence = null;
        }

        sequence = DOTween.Sequence();

        sequence.AppendCallback(ShowClickSprite);
        sequence.AppendInterval(0.2f);
        // InCirc starts slow and speeds up, so the hint accelerates like a swipe; the return takes
        // twice as long and moves linearly.
        sequence.Append(transform.DOLocalMoveY(startY + moveDistace, moveTime).SetEase(Ease.InCirc));
        sequence.AppendInterval(0.2f);
        sequence.AppendCallback(ShowReleaseSprite);
        sequence.Append(transform.DOLocalMoveY(startY, moveTime * 2f).SetEase(Ease.Linear));
        // With moveTime 1 and holdDelay 0.5, one cycle lasts 0.2 + 1 + 0.2 + 2 + 0.5 = 3.9
        // seconds.
        sequence.AppendInterval(holdDelay);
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
