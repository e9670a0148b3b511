/*
 * Moves the player from the input axes on each physics step, faces it toward the last direction
 * key pressed, and plays a timed swing animation on Space. Holding Left Shift halves the speed and
 * sets a static flag that greenies read to stop fleeing. Turning and swinging are skipped while
 * paused or in the tutorial, and the zero timeScale also halts the physics steps that move it.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class PlayerMove : MonoBehaviour
{
    
    public Animator animator; 

    [SerializeField] 
    private float playerVelocity;
    public static bool shiftPressed = false;
    public PlayNoises theSounds; 
    public KeyCode pressW;
    public KeyCode pressS;
    public KeyCode pressD;
    public KeyCode pressA;
    public KeyCode pressUp;
    public KeyCode pressDown;
    public KeyCode pressRight;
    public KeyCode pressLeft;
    // Space is read in Update, where key-downs are seen once, and swung at the next fixed step.
    private bool spacePressed;
    
    void Update()
    {
    // The animator sees the speed chosen at the last physics step: 0 with no key held, 5 with
    // shift, 10 otherwise.
    animator.SetFloat("Speed",Mathf.Abs(playerVelocity));
    
    if(!PauseMenu.GameIsPaused && !tutorial.TutorialIsOn)
        {
            rotatePlayer();
            spacePressed |= Input.GetKeyDown(KeyCode.Space);
        }
    }

    private void FixedUpdate() 
    {
        movePlayer();
    }

    public void movePlayer()
    {   
        void swingingit()
        {
            StartCoroutine(swing());
        }
        // Runs from FixedUpdate, so deltaTime is the fixed step; the velocity used is the one set
        // on the previous step, since it is updated below after moving.
        float xAxis = Input.GetAxis("Horizontal")*Time.deltaTime*playerVelocity;
        float yAxis = Input.GetAxis("Vertical")*Time.deltaTime*playerVelocity;
        float newXPosition = transform.position.x + xAxis;
        float newYPosition = transform.position.y + yAxis;
        transform.position = new Vector2(newXPosition,newYPosition);
        
        if(spacePressed)
        {
            spacePressed = false;
            swingingit();
        }
        if (!Input.anyKey) 
        {
            shiftPressed = false;
            playerVelocity = 0;
        }
        
        else if(Input.GetKey(KeyCode.LeftShift))
        {
            shiftPressed = true;
            playerVelocity = 5;
        }
        else
        {
            shiftPressed = false;
           playerVelocity = 10;
        }
        
    }

    IEnumerator swing()
    {
        animator.SetBool("IsSwinging", true);

        // WaitForSeconds counts scaled time, so a pause mid-swing lengthens the swing.
        yield return new WaitForSeconds(0.88f);
        animator.SetBool("IsSwinging", false);
    }

    private void rotatePlayer()
    {
        // The checks run W, S, D, A in turn, so when two are pressed in the same frame the later
        // one sets the final angle.
        if(Input.GetKeyDown(pressW) || Input.GetKeyDown(pressUp))
        {
            transform.eulerAngles = new Vector3(0,0,0);
        }
        if(Input.GetKeyDown(pressS)|| Input.GetKeyDown(pressDown))
        {
            transform.eulerAngles = new Vector3(0,0,180);
        }
        if(Input.GetKeyDown(pressD) || Input.GetKeyDown(pressRight))
        {
            transform.eulerAngles = new Vector3(0,0,-90);
        }
        if(Input.GetKeyDown(pressA) || Input.GetKeyDown(pressLeft))
        {
            transform.eulerAngles = new Vector3(0,0,90);
        }
    }

    void OnCollisionEnter2D(Collision2D collision)
    {
       if (collision.gameObject.tag=="greenie")
       {
           theSounds.Noises();
           
       }
    
    }
    
}
