/*
 * Drives a 2D character each frame from keyboard and mouse input. The horizontal axis sets
 * velocity and sprite facing, and a short downward raycast decides grounding. Key presses fire
 * Animator triggers or set its parameters.
 */
using UnityEngine;

public class barbarianScript : MonoBehaviour {
    float inputX;
    
    private Animator animator;
    private Rigidbody2D body2d;

    [SerializeField] float speed = 1.0f;
    [SerializeField] float jumpForce = 4.0f;
    [SerializeField] bool attackAnticipation=true;
    
    
    // Use this for initialization
    void Start ()
    {
        animator = GetComponent<Animator>();
        body2d = GetComponent<Rigidbody2D>();
    }

    // Update is called once per frame
    void Update () {
        // GetAxis gives -1 to 1, so with speed 1 full input moves 1 unit per second; vertical
        // velocity is kept, so gravity and jumps are unaffected.
        inputX = Input.GetAxis("Horizontal");

        // Swap direction of sprite depending on walk direction
        if (inputX > 0)
            transform.localScale = new Vector3(1, 1, 1);

        else if (inputX < 0)
            transform.localScale = new Vector3(-1, 1, 1);

        

        //Movement
        body2d.velocity = new Vector2(inputX * speed, body2d.velocity.y);

        //Ground
        animator.SetBool("Grounded", IsGrounded());
        
        //Death
                if (Input.GetKeyDown("k"))
        {
            // The else-if chain allows at most one of death, hurt, attack, jump or run/idle per
            // frame, in that order; pressing k and space together only triggers Death.
            animator.SetTrigger("Death");
        }
        else if (Input.GetKeyDown("h"))
        {
                animator.SetTrigger("Hurt");
         } 
        
        //Attack
        
        else if (Input.GetMouseButtonDown(0))
           {
            animator.SetBool("AttackAnticipation", attackAnticipation);
            animator.SetTrigger("Attack");
             Debug.Log("Attack");
             }
 // Jump
      else  if (Input.GetKeyDown("space") && IsGrounded())
        {
            animator.SetTrigger("JumpStart");
            // Sets vertical velocity to jumpForce instead of adding to it, and only when grounded
            // at the moment of the press.
            body2d.velocity = new Vector2(body2d.velocity.x, jumpForce);
            
            
        }

        
        
        // Run
        else if (Mathf.Abs(inputX) > Mathf.Epsilon)
        {

            // AnimState 1 is running and 0 is idle; it is only updated on frames where no earlier
            // branch fired.
            animator.SetInteger("AnimState", 1);

        }
        else
        {

            animator.SetInteger("AnimState", 0);
        }
    }
    private bool IsGrounded()
    {
        // A 0.05-unit ray from the transform's origin; the hit result converts to true when any
        // collider is hit.
        return Physics2D.Raycast(transform.position, -Vector3.up, 0.05f);
    }
}
