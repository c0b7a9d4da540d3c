/*
 * Moves an enemy up and down between two marker heights every frame. When a perfect landing is
 * reported, it turns the enemy and its rope into falling physics bodies, with a fall animation and
 * optional sound. The enemy listens to CheckLanding.OnPerfectLanding while enabled, and
 * DisableEnemyFall stops it listening early.
 */
using UnityEngine;

public class EnemyCharacter : MonoBehaviour
{

    public EnemyChar_Animation enemyChar_Animation;
    [SerializeField] Transform TopPoint;
    [SerializeField] Transform BottomPoint;
    [SerializeField] float Movespeed;
    [SerializeField] AudioSource EnemySound;

   [SerializeField] GameObject RopeParent;
   public bool isGoingTop=true;
    void Start()
    {
        enemyChar_Animation.StartClimbingAnimation();
    }

 

    private void OnEnable()
    {
       
        
        CheckLanding.OnPerfectLanding += FallEnemey;
        
    }

    private void OnDisable()
    {
        CheckLanding.OnPerfectLanding -= FallEnemey; 
    }
    public void DisableEnemyFall()
    {
        CheckLanding.OnPerfectLanding -= FallEnemey;
    }
    void FallEnemey()
    {
        // Adding Rigidbody2D at runtime hands the rope and enemy to gravity, and the enemy falls
        // with twice the rope's gravity scale.
        RopeParent.AddComponent<Rigidbody2D>();
        RopeParent.GetComponent<Rigidbody2D>().gravityScale = 1f;
        gameObject.AddComponent<Rigidbody2D>();
        gameObject.GetComponent<Rigidbody2D>().gravityScale = 2f;
        enemyChar_Animation.StartfallingAnimation();
        if (SoundManager.isSoundOn)
        {
            EnemySound.Play();
        }
      

    }
   
   
   
    private void Update()
    {
        // Scaling by frame time makes Movespeed a rate in units per second.
        float speed = Movespeed * Time.deltaTime;
        if (!isGoingTop)
        {
            
             // Only y moves toward the marker; x and z keep their current values.
             transform.position  = Vector3.MoveTowards(transform.position, new Vector3( transform.position.x , BottomPoint.position.y,transform.position.z),speed);
            // The 0.1 margin flips direction just before the exact marker height is reached.
            if(transform.position.y < BottomPoint.position.y+0.1f)
            {
                isGoingTop = true;
            }
            
        }
        // This is not an else, so a flip made above also moves the enemy upward in the same frame.
        if (isGoingTop)
        {
           
            
              transform.position  = Vector3.MoveTowards(transform.position, new Vector3( transform.position.x , TopPoint.position.y,transform.position.z), speed);
            // This check compares local positions, while the bottom check uses world positions.
            if (transform.localPosition.y  > TopPoint.localPosition.y -0.1f)
            {
                isGoingTop = false;
            }
            
        }
    }

    private void OnTriggerEnter2D(Collider2D collision)
    {
        // Touching the camera's lower bound trigger removes the enemy entirely.
        if (collision.gameObject.tag == "CameraYBound")
        {
            Destroy(gameObject);
        }
    }
}
