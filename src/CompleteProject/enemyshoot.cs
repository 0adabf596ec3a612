/*
 * Fires enemy projectiles from the Boom prefab on a repeating timer, in one of three patterns
 * chosen by flags. shootPS schedules shoot immediately and then every shoottime seconds, and
 * shopshoop cancels that schedule. Each shot triggers the attack animation and gives every spawned
 * projectile this component's speed through its enemyShoot1 component. Start must run before
 * shooting, since it finds the shootpoint child, the Player and the Animator.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace CompleteProject
{
    public class enemyshoot : MonoBehaviour
    {
        public Transform shootPoint;
        public GameObject Boom;
        public GameObject player;
        public float speed;
        public float shoottime;
        public bool isshoot;
        public bool issandan;
        public bool islianfagun;
        public bool openshoot;
        Transform[] shootpoints;
        EnemyAttack enemyattack;
        Animator ani;
        // Use this for initialization
        void Start()
        {
            shootPoint = transform.Find("shootpoint");
            player = GameObject.Find("Player");
            if (issandan)
            {
                // GetComponentsInChildren also returns shootPoint's own transform, so the spread
                // includes the centre point as well as each child.
                shootpoints = shootPoint.GetComponentsInChildren<Transform>();
            }
            
            ani = GetComponent<Animator>();
        }

        public void shootPS()
        {

            if (enabled)
            {
                InvokeRepeating("shoot", 0f, shoottime);
            }
        }
        public void shopshoop()
        {
            CancelInvoke("shoot");
        }
        public void shoot()
        {
            if (isshoot)
            {
                ani.SetTrigger("attack");
                //sandan
                if (issandan)
                {
                    //遍历添加子弹
                    for (int i = 0; i < shootpoints.Length; i++)
                    {
                        
                        GameObject go = Instantiate(Boom);

                        go.transform.position = shootpoints[i].position;
                        go.transform.rotation = shootpoints[i].rotation;
                        go.GetComponent<enemyShoot1>().speed = speed;

                    }


                }else if (islianfagun) {
                    StartCoroutine(timer());
                }
                else if (isshoot)
                {
                    Creatboom();
                }

            }

        }


        public void Creatboom() {

            GameObject go = Instantiate(Boom);
            go.transform.position = shootPoint.position;
            go.transform.rotation = shootPoint.rotation;
            go.GetComponent<enemyShoot1>().speed = speed;
        }

         IEnumerator timer()
        {

            // Spawns three shots 0.1 s apart, so a burst lasts about 0.2 s. If shoottime is
            // shorter than that, bursts run in parallel.
            for (int i = 0; i < 3; i++)
            {

                GameObject go = Instantiate(Boom);
                go.transform.position = shootPoint.position;
                go.transform.rotation = shootPoint.rotation;
                go.GetComponent<enemyShoot1>().speed = speed;

                yield return new WaitForSeconds(0.1f);
            }

        }


    }
}
