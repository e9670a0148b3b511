/*
 * Toggles a pause overlay with Escape, freezing game time through Time.timeScale and publishing
 * the state in a static flag that player movement and the tutorial read; none of it acts while the
 * tutorial is on.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class PauseMenu : MonoBehaviour
{
    public static bool GameIsPaused = false;

    public GameObject pauseMenuUI;

    // Update is called once per frame
    void Update()
    {
        
        if (Input.GetKeyDown(KeyCode.Escape))
        {
            if(!tutorial.TutorialIsOn) //covers only if the tutorial is off, otherwise does nothing
            {
                if(GameIsPaused)
                {
                    Resume();
                }
                else
                {
                    Pause();
                }
            }
        }
    }

    public void Resume ()
    {
        if(!tutorial.TutorialIsOn)
        {
                pauseMenuUI.SetActive(false);
                Time.timeScale = 1f;
                GameIsPaused = false;

        }
    }

    public void Pause ()
    {
        if(!tutorial.TutorialIsOn)
        {
            pauseMenuUI.SetActive(true);
            Time.timeScale = 0f;
            GameIsPaused = true;
        }
    }

    public void MainMenu()
    {
        // Both timeScale and the static flag outlive a scene load, so they are reset here or the
        // title scene would open frozen and still marked paused.
        Time.timeScale = 1f;
        GameIsPaused = false;
        SceneManager.LoadScene("TitleScene");
    }
}
