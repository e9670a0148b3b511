/*
 * Tracks how many greenies remain, a count each greenie's own script raises on start and lowers
 * when caught. While any remain it shows the count; once it reaches zero it loads a win scene.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class GameController : MonoBehaviour
{
    public int numberOfGreenies;
    public bool caughtAllGreenies; 
    public Text greeniesLeft;
    void Update()
    {
        if(numberOfGreenies <= 0)
        {
            caughtAllGreenies =  true;
            // Only the scene named GamePlay leads to WinScreen1; every other scene, GamePlay2
            // included, goes to WinScreen2.
            if(SceneManager.GetActiveScene().name == "GamePlay")
            {
                SceneManager.LoadScene("WinScreen1");
                
            }
            else
            {
                SceneManager.LoadScene("WinScreen2");
            }
            
        }
        else
        {
            DisplayCount(numberOfGreenies);
            caughtAllGreenies = false;
        }
    }

    void DisplayCount(int numGreenies)
    {
        greeniesLeft.text= string.Format("Greenies Left: {0}", numGreenies);
    }
}
