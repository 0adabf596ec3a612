/*
 * Drives a top-down character on each physics step: raw axis input moves the rigidbody at a fixed
 * speed, a camera ray against the Floor layer turns it toward the mouse cursor, and an animator
 * bool tracks whether any movement key is held. Awake must run first to cache the Animator, the
 * Rigidbody and the floor mask that the other methods use.
 */
using UnityEngine;

namespace CompleteProject
{
    public class PlayerMovement : MonoBehaviour
    {
        public PlayerMovement instance;
        public float speed = 6f;           
        /// <summary>
        /// Maximum ray distance for the cursor raycast; a floor point farther away than this leaves
        /// the rotation unchanged.
        /// </summary>
        float camRayLength = 100f; 
 
        Vector3 movement;                  
        Animator anim;                     
        Rigidbody playerRigidbody;          
        int floorMask;                       

        void Awake ()
        {
            // GetMask returns a bit mask, so the raycast in Turning hits only colliders on the
            // Floor layer.
            floorMask = LayerMask.GetMask ("Floor");
            instance = this;
            anim = GetComponent <Animator> ();
            playerRigidbody = GetComponent <Rigidbody> ();
        }

        // Each physics step reads the input axes and moves, turns and animates the hero.
        void FixedUpdate ()
        {
            float h = Input.GetAxisRaw ("Horizontal");
            float v = Input.GetAxisRaw ("Vertical");
            Move (h, v);
            Turning ();
            Animating (h, v);
        }

        void Move (float h, float v)
        {
            movement.Set(h, 0f, v);
            // Normalizing keeps diagonal input from being faster: (1,0,1) is scaled to length 1,
            // so at speed 6 and a 0.02 s step the hero moves 0.12 units in either case.
            movement = movement.normalized * speed * Time.deltaTime;
            playerRigidbody.MovePosition (transform.position + movement);
        }

        void Turning ()
        {
            Ray camRay = Camera.main.ScreenPointToRay (Input.mousePosition);
            RaycastHit floorHit;
            if(Physics.Raycast (camRay, out floorHit, camRayLength, floorMask))
            {
                Vector3 playerToMouse = floorHit.point - transform.position;
                // Dropping the height difference makes the look rotation turn only around the
                // vertical axis, so the hero never tilts.
                playerToMouse.y = 0f;
                Quaternion newRotation = Quaternion.LookRotation (playerToMouse);
                playerRigidbody.MoveRotation (newRotation);
            }
        }

        void Animating (float h, float v)
        {
            bool ismove = h != 0 || v != 0;
            anim.SetBool("ismove", ismove);
        }
    }

}
