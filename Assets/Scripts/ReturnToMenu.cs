/*
 * On Escape, hides the routine, window and outside objects and shows the main menu, whose OnEnable
 * restores room ambience and replays the fade from black.
 */
using UnityEngine;

// press escape => return to main menu
public class ReturnToMenu : MonoBehaviour
{
    [SerializeField] private Routine routine = default;
    [SerializeField] private MainMenu mainMenu = default;
    [SerializeField] private GameObject window = default;
    [SerializeField] private GameObject outside = default;

    private void Update(){
        // reset
        if(Input.GetKeyDown(KeyCode.Escape)){

            // deactivate the scenes
            routine.gameObject.SetActive(false);
            mainMenu.gameObject.SetActive(true);
            window.gameObject.SetActive(false);
            outside.gameObject.SetActive(false);
        }
    }
}
