using UnityEngine;

public class littleman : MonoBehaviour
{
    
    private GameController gc; //initializes the GameController 

    void Start()
    {
        gc = GameObject.FindGameObjectWithTag("GameController").GetComponent<GameController>(); //connecting gc to the Game Controller
        // Each creature adds itself, so the count matches however many spawned; zero means a win.
        gc.numberOfGreenies++; //increase greenies everytime a greenie spawns
    }

    void OnCollisionEnter2D(Collision2D collision)
    {
        if(collision.gameObject.tag == "Player Tag") //on collision with player, destroyed and decreases number Greenies
        {
            // Destroy takes effect at frame end, so the decrement below still runs.
            Destroy(gameObject);
            gc.numberOfGreenies--; 
        }
    }
}
