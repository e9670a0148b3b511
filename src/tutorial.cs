/*
 * Toggles a tutorial overlay with a configurable key, freezing time the same way the pause menu
 * does; neither entering nor leaving works while paused, and the pause menu likewise refuses while
 * the tutorial is on, so the two never overlap.
 */
using UnityEngine;
using UnityEngine.UI;

public class tutorial : MonoBehaviour
{
    public GameObject tutorialUI;
    public static bool TutorialIsOn = false;
    public KeyCode activateTutorial;

    
    void Update()
    {
        if(Input.GetKeyDown(activateTutorial))
        {

            if(TutorialIsOn)
            {
                LeaveTutorial();
            }
            else
            {
                StartTutorial();
            }
        }
    }

    public void StartTutorial()
    {
        if(!PauseMenu.GameIsPaused)
        {
            tutorialUI.SetActive(true);
            Time.timeScale = 0f;
            TutorialIsOn = true;
        }
    }

    public void LeaveTutorial()
    {
        if(!PauseMenu.GameIsPaused)
        {
            tutorialUI.SetActive(false);
            Time.timeScale = 1f;
            TutorialIsOn = false;
        }
    }

    
}
