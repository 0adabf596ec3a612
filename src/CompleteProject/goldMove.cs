/*
 * Pulls a gold pickup toward the Player once ismove is set. Touching a Player-tagged trigger adds
 * one gold and destroys the pickup.
 */
using UnityEngine;
using UnityEngine.UI;
using Newtonsoft;
using Newtonsoft.Json;

namespace CompleteProject
{
    public class goldMove : MonoBehaviour
    {

        public Transform target;
        public Text gold;
        public bool ismove;
        // Use this for initialization
        void Start()
        {
            target = GameObject.Find("Player").transform;
        }

        void Update()
        {
            if (ismove)
            {
                Move();
            }
        }

        void Move()
        {
            // Each frame covers 30% of the remaining distance, so the approach slows near the end
            // and depends on frame rate. For example, 10 units left becomes 7, then 4.9.
            transform.position = Vector3.Lerp(transform.position, target.position + new Vector3(0.5f, 0.5f, 0.5f), 0.3f);
        }
        private void OnTriggerEnter(Collider other)
        {
            if (other.gameObject.tag == "Player")
            {
                DataManager.player.gold++;

                Destroy(gameObject);
            }
        }

        private void OnCollisionEnter(Collision other)
        {
            if (other.gameObject.tag == "Player")
            {
                Destroy(gameObject);
            }
        }
    

    }

}
