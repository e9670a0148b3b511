/*
 * Wanders a greenie in straight lines, picking a new random heading every few seconds or on
 * hitting a bonk-tagged object, and pushes it away from the player while they overlap unless the
 * player holds shift.
 */
using UnityEngine;

public class littlemanmove : MonoBehaviour
{
    [SerializeField] 
    private float directionChange = 3f;
    [SerializeField]    
    private float creatureVelocity = 2f;
    [SerializeField]
    private float timer;
    public Vector2 newDirection;
    public Vector2 movementSpeed;
    private Transform target; 
    private static bool shiftPressed;
    void Start()
    {  
      timer = 0;
      newMovement(); 
      target = GameObject.FindWithTag("Player Tag").transform;

      
      
    }

    void Update()
    {
      shiftPressed = PlayerMove.shiftPressed;
    }
    void FixedUpdate()
    {
        changeDirectionTrigger();
    }
    private void newMovement()
    {
      newDirection = new Vector2(Random.Range(-1f, 1f), Random.Range(-1f, 1f)).normalized;
      //the following vector2 grab everything we need to move the little guy
      movementSpeed = newDirection * creatureVelocity;
      // Turns the object so its up axis points along the new heading.
      transform.rotation = Quaternion.LookRotation(Vector3.forward, newDirection);
    } 
    private void runAway()
    {
      // A negative distance makes MoveTowards step away from the target, here 8 units per second
      // at the default velocity of 2.
      transform.position = Vector2.MoveTowards(transform.position, target.position, -4*creatureVelocity*Time.deltaTime);
    }

    void changeDirectionTrigger()
    {
        // E.g. last change at 4.0 s and now 7.1 s: 3.1 exceeds the 3 s interval, so the heading is
        // redrawn and the clock reset.
        if((Time.time - timer) > directionChange)
        {
            timer = Time.time;
            newMovement();
        }
        transform.position = new Vector2(transform.position.x + movementSpeed.x * Time.deltaTime, transform.position.y + movementSpeed.y * Time.deltaTime);
    }

    void OnCollisionEnter2D(Collision2D collision)
    {
      if(collision.gameObject.tag == "bonk")
      {
        newMovement();
      }
    }
    private void OnTriggerStay2D(Collider2D collision)
    {
      if(collision.gameObject.tag == "Player Tag" && !shiftPressed)
      {
        runAway();
      }
    }
    
       
}
