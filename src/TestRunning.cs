/*
 * Physics runner for the crowd test. It pushes right while below maxSpeed, clamps horizontal speed
 * to maxSpeed, and applies a single upward force whenever another script sets jump. Start offsets
 * its animation so runners don't move in step.
 */
using UnityEngine;
using Spine;
using Spine.Unity;

[RequireComponent(typeof(Rigidbody2D))]
public class TestRunning : MonoBehaviour
{
    public SkeletonAnimation skeletonAnimation;
    private Rigidbody2D rb2d;
    public bool jump;
    private bool jumping;
    
    public float moveForce = 365f;          // Amount of force added to move the player left and right.
    public float maxSpeed = 5f;             // The fastest the player can travel in the x axis.
    public float jumpForce = 5000f;        // Amount of force added when the player jumps.

    void Awake()
    {
        rb2d = GetComponent<Rigidbody2D>();
    }
    
    void Start()
    {
        TrackEntry trackEntry = skeletonAnimation.AnimationState.GetCurrent(0);
        // Starts at a random point within the clip. Track 0 must already be playing an animation.
        trackEntry.TrackTime = trackEntry.Animation.Duration * Random.Range(0f, 1f); // randomize start position on animation
    }

    void FixedUpdate()
        {

            // One push can overshoot maxSpeed; the second block clamps it back. A maxSpeed of zero
            // or less disables both blocks.
            if (maxSpeed > 0)
            {
                Vector2 velocity = rb2d.velocity;
                if (velocity.x < maxSpeed)
                {
                    rb2d.AddForce(Vector2.right * moveForce);
                }
            }

            if (maxSpeed > 0)
            {
                Vector2 velocity = rb2d.velocity;
                if (Mathf.Abs(velocity.x) > maxSpeed)
                {
                    rb2d.velocity = new Vector2(Mathf.Sign(rb2d.velocity.x) * maxSpeed, rb2d.velocity.y);
                }
            }

            
            if(jump)
            {
                rb2d.AddForce(new Vector2(0f, jumpForce));
                // Consumed here in the physics step, so each request adds the jump force once.
                jump = false;
            }
        }
    
}
