/*
 * Handles one enemy's melee attacks on the player and the damage it takes from "boom" objects.
 * Trigger enter and exit events keep playerInRange current. Update counts up a timer and calls
 * Attack once enough time has passed, while the player is in range and this enemy is still alive.
 * Attack resets the timer and damages the player only while the player has health left.
 */
using UnityEngine;
using System.Collections;

namespace CompleteProject
{
	//敌人的攻击
	public class EnemyAttack : MonoBehaviour
	{
        
    EnemyHealth enemyHealth;				
		Animator anim;							
		GameObject player;						
		PlayerHealth playerHealth;				
		public bool playerInRange;				
		float timer;
        public float timeBetweenAttacks = 1f;		//每次攻击相差的时间
		public int attackDamage = 5;					//攻击造成的伤害
        public int a;

        void Awake ()
        {
            player = GameObject.FindGameObjectWithTag("Player");
            playerHealth = player.GetComponent <PlayerHealth> ();
            enemyHealth = GetComponent<EnemyHealth>();
            anim = GetComponent<Animator>();
        }
        void OnTriggerEnter (Collider other)
        {
            if(other.gameObject == player)
            {
                playerInRange = true;
            }
            // An object tagged "boom" must carry a boom component; its attack value is stored in a
            // and then applied to this enemy at the enemy's own position.
            if(other.gameObject.tag== "boom")
            {
                  a = other.GetComponent<boom>().attack;
                enemyHealth.TakeDamage(a, transform.position);
            }
        }        

        void OnTriggerExit (Collider other)
        {
            if(other.gameObject == player)
            {
                playerInRange = false;
            }

        }

        // Attacks every timeBetweenAttacks while the player is in range and this enemy lives.
        void Update ()
        {
            // The timer keeps counting while the player is away, so the first attack comes on the
            // first frame the player is back in range.
            timer += Time.deltaTime;
            // With timeBetweenAttacks at 1 and frames of about 0.016s, an attack lands about every
            // 63 frames.
            if(timer >= timeBetweenAttacks && playerInRange && enemyHealth.currentHealth > 0)
            {
                Attack ();
            }
        }
        /// <summary>
        /// Attacks once, one second after this coroutine is started.
        /// </summary>
        IEnumerator enemyattack()
        {
            yield return new WaitForSeconds(1f);
            Attack();
        }
        //敌人的攻击函数
        void Attack ()
        {
            // Resetting here, and not in Update, restarts the interval only after a real attack.
            timer = 0f;
            if(playerHealth.currentHealth > 0)
            {
                playerHealth.TakeDamage (attackDamage);
            }
        }
	}
}
