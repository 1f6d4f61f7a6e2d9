/*
 * Loops a click hint by swapping the click and release sprites on a timer. A DOTween sequence is
 * rebuilt on each enable and killed on disable, so only one loop ever runs.
 */
using UnityEngine;
using DG.Tweening;

public class ClickTutorial : MonoBehaviour
{

    [SerializeField] private GameObject clickSprite;
    [SerializeField] private GameObject releaseSprite;
    [SerializeField] private float holdTime = 0.3f;

    private Sequence sequence;

    private void OnEnable()
    {
        // A sequence left from an earlier enable is killed first so two loops never toggle the
        // sprites at once.
        if(sequence != null)
        {
            if(sequence.IsPlaying())
            {
                sequence.Kill();
            }

            sequence = null;
        }

        sequence = DOTween.Sequence();

        sequence.AppendCallback(ShowClickSprite);
        // holdTime is split 75/25. With the default 0.3, each cycle shows the click sprite for
        // 0.225 s and the release sprite for 0.075 s.
        sequence.AppendInterval(holdTime * 0.75f);
        sequence.AppendCallback(ShowReleaseSprite);
        sequence.AppendInterval(holdTime * 0.25f);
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
