using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class Timer : MonoBehaviour
{
    public bool timerIsRunning = false;
    public float timeRemaining = 60f;
    public Text timeText;
    public string level;
    
    void Start()
    {
        //sets the timer to start counting
        timerIsRunning = true;

        //gets scene name
	    // Cached once in Start to choose the level two game over scene.
	    level = SceneManager.GetActiveScene().name;
    }

    void Update()
    {
        if(timerIsRunning)
        {
            if(timeRemaining > 0) //while the timer isent 0, it counts
            {
                timeRemaining -= Time.deltaTime;
                DisplayTime(timeRemaining);
            }
            else //when the timer reaches 0, and the greenies havent been all collected it goes to gameover screen
            {   
                SceneManager.LoadScene("GameOver");
                // Clamped and stopped so this branch runs only once.
                timeRemaining = 0;
                timerIsRunning = false;

                //case for leve 2
                if(level == "GamePlay2")
                { 
                    SceneManager.LoadScene("GameOver2");
                }

            }
        
        }
    }
    
    void DisplayTime(float timeToDisplay) //this formats the text to show min:seconds
    {
        //forces the displayed time on screen to be filled with the format
        timeToDisplay += 1; 

        float minutes = Mathf.FloorToInt(timeToDisplay / 60); 
        float seconds = Mathf.FloorToInt(timeToDisplay % 60);

        timeText.text = string.Format("{0:00}:{1:00}", minutes, seconds);
        
    }

    
}
