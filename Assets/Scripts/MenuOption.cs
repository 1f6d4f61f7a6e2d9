using UnityEngine;
using DG.Tweening;
using UnityEngine.Events;

// this class turns other non singleton things on and off through a UnityEvent, which makes it reusable
public class MenuOption : MonoBehaviour
{
    [SerializeField] private GameObject hoverSelect; // the arms that will appear on enter
    [SerializeField] private UnityEvent OnClick; // use this to spaghetti code into other classes

    // scene bug
    private void OnDisable(){
        // Hides the arms whenever the menu switches off, so they are not still showing when it
        // returns.
        hoverSelect.SetActive(false);
    }

    private void OnMouseOver(){
        hoverSelect.SetActive(true);
    }

    private void OnMouseExit(){
        hoverSelect.SetActive(false);
    }
    private void OnMouseDown(){
        // play scale effect
        transform.SetLocalScale(0.5f);
        
        // Snaps to half size, then springs back to full over 0.33 s with an overshoot.
        transform.DOScale(1, 0.33f)
                 .SetEase(Ease.OutBack);

        // trigger the assigned handler -- e.g. main menu begins task
        if(OnClick != null) OnClick.Invoke();
    }
}
