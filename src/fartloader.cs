using UnityEngine;
using UnityEngine.SceneManagement;
public class fartloader : MonoBehaviour
{
    /// <summary>
    /// Indexes rely on build order: title 0, levels 1 to 3, credits 4, game overs 5 to 7, tutorial
    /// 8, settings 9.
    /// </summary>
    public void loadNextScene() //load level 1
    {
        // Loads whichever scene follows the current one in build order.
        SceneManager.LoadScene(SceneManager.GetActiveScene().buildIndex + 1);
    }
    public void loadMainMenu() //load titlescene
    {
        SceneManager.LoadScene(0);
    }
    
    public void RepeatLevel() //load level 1, for win/gameover screen
    {
        SceneManager.LoadScene(1);
    }
    
    public void RepeatLevelTwo()//load level 2, for win/gameover screen
    {
        SceneManager.LoadScene(2);
    }

    public void RepeatLevelThree()//load level 3, for win/gameover screen
    {
        SceneManager.LoadScene(3);
    }

    public void quitGame() //just quits the game
    {
        Debug.Log("it has quit");
        // Quit has no effect in the editor, so the log is the only sign there.
        Application.Quit();
    }

    public void gameOver() //game over screen loads for lvl 1
    {
        SceneManager.LoadScene(5);
    }

     public void gameOverTwo() //game over screen loads for lvl 2
    {
        SceneManager.LoadScene(6);
    }
    public void gameOverThree() //game over screen loads for lvl 3
    {
        SceneManager.LoadScene(7);
    }

    public void Credits() //loads credits scene
    {
        SceneManager.LoadScene(4);
    }

    public void Tutorial() //Loads level 1 but with tutorial UI running
    {
        SceneManager.LoadScene(8);
    }

    public void Settings() //loads settings scene
    {
        SceneManager.LoadScene(9);
    }


}
