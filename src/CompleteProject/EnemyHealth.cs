/*
 * Tracks an enemy's health, death, loot drop and return to a pool. TakeDamage lowers currentHealth
 * and mirrors it on the bloom slider, and Death runs once health reaches zero. Death lowers the
 * enemy count of the Scene registered under ID in Globe.hx, stops the enemy's shooting, plays the
 * death animation and sound, and starts sinking. StartSinking drops one item picked by weighted
 * chance. It then destroys a "boss" after 2s; any other enemy is deactivated and added to the
 * scene manager's allenemys list for reuse.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using System.Collections.Generic;
namespace CompleteProject
{

    //敌人血量控制
    public class EnemyHealth : MonoBehaviour
    {
        /// <summary>
        /// Every enemy sets this shared static in its Start, so it refers to whichever enemy
        /// started last.
        /// </summary>
        public static EnemyHealth instance;
        public Slider bloom;
        public int startingHealth = 100;							// 设定每个敌人的初始血量为100.
        public int ID;
        public int currentHealth;
        public float sinkSpeed = 2.5f;								
        public int scoreValue = 10;										//杀死敌人后，积分+10.
        public AudioClip deathClip;
        public int MaximumRandomNumber = 249;
        public List<GameObject> buff;
        public GameObject gold;
        public int[] rate;
        public int[] rate1;
        public int[] rate2;
        enemyshoot enemyshoot;
        Animator anim;
        AudioSource enemyAudio;
        ParticleSystem hitParticles;
        CapsuleCollider capsuleCollider;
        sceneceManager scencemanager;
        SourceManager source;
        public bool isDead;
        bool isSinking;


        void Awake()
        {
            // These assignments replace any weights set in the Inspector. All three arrays hold
            // the same weights, so DropOutEvent's choice among them does not change the odds. The
            // first weight, 10000, far outweighs each 100 entry.
            rate = new int[] { 10000, 6000, 3000, 2000, 1000, 200, 100,100,100,100,100,
            100,100,100,100,100,100,100,100,100,100,100,100,100,100,100,100,100,100,
                100,100,100,100,100,100,100,100,100,100};
            rate1 = new int[] { 10000, 6000, 3000, 2000, 1000, 200, 100, 100, 100, 100, 100,
            100,100,100,100,100,100,100,100,100,100,100,100,100,100,100,100,100,100,
                100,100,100,100,100,100,100,100,100,100};
            rate2 = new int[] { 10000, 6000, 3000, 2000, 1000, 200, 100, 100, 100, 100, 100,
            100,100,100,100,100,100,100,100,100,100,100,100,100,100,100,100,100,100,
                100,100,100,100,100,100,100,100,100,100};
            anim = GetComponent<Animator>();
            enemyAudio = GetComponent<AudioSource>();
            capsuleCollider = GetComponent<CapsuleCollider>();
            currentHealth = startingHealth;
            enemyshoot = GetComponent<enemyshoot>();
            // An object named "BackgroundMusic" with a SourceManager must exist at Awake; its
            // isopen flag decides whether hit and death sounds play.
            source = GameObject.Find("BackgroundMusic").GetComponent<SourceManager>();
        }
        void Start()
        {
            instance = this;
            scencemanager = GameObject.Find("gameRoot/scenceMannager").GetComponent<sceneceManager>();
        }
        // A dead enemy sinks at sinkSpeed until it goes back to the pool.
        void Update()
        {
            if (isSinking)
            {
                // Sinking moves the enemy down in world space by sinkSpeed units per second,
                // scaled by the frame time.
                transform.position = transform.position - new Vector3(0f, sinkSpeed * Time.deltaTime, 0f);
            }
        }
        //将list 转换为数组
        T[] ListToArry<T>(IList<T> sList)
        {
            T[] x = new T[sList.Count];
            int i = 0;
            foreach (T item in sList)
            {
                x[i] = item;
                i++;
            }
            return x;

        }


        //伤害量，击中点
        public void TakeDamage(int amount, Vector3 hitPoint)
        {
            // Once Death has run, further hits are ignored, so Death and the enemy count update
            // happen only once per life.
            if (isDead)
            //若死亡了，不可以继续调用以下参数
            {
                return;
            }
            if (source.isopen)
            {
                enemyAudio.Play();
            }
            currentHealth -= amount;
            // The slider shows raw health, so its range needs to match startingHealth for the bar
            // to read right; Slider clamps the value to its range.
            bloom.value = currentHealth;
            // Overkill still counts: health 3 hit for 10 becomes -7 and triggers Death.
            if (currentHealth <= 0)
            {
                Death();
            }
        }

        //死亡 
        public void Death()
        {
            Scene currentScene = new Scene();
            // Scene is a class, so decrementing changes the entry stored in Globe.hx for this
            // enemy's ID.
            Globe.hx.TryGetValue(ID, out currentScene);
            currentScene.enemyCount--;
            enemyshoot.shopshoop();
            // Set before the sound and sinking steps so that any hit arriving during the rest of
            // the death sequence returns early.
            isDead = true;
            // As a trigger the collider no longer blocks physically, but it still raises trigger
            // events.
            capsuleCollider.isTrigger = true;
            anim.SetTrigger("Die");
            if (source.isopen)
            {
                enemyAudio.clip = deathClip;
                enemyAudio.Play();
            }
            StartSinking();
        }
        /// <summary>
        /// 死亡后方法执行沉降效果
        /// </summary>
        public void StartSinking()
        {
            // The agent is disabled and the body made kinematic so that neither navigation nor
            // physics moves the enemy while Update lowers it.
            GetComponent<UnityEngine.AI.NavMeshAgent>().enabled = false;
            GetComponent<Rigidbody>().isKinematic = true;
            isSinking = true;
            DropOutEvent();
            if (gameObject.tag == "boss")
            {
                Destroy(gameObject, 2f);
            }
            else
            {
                Invoke("enemydeat", 2);
            }
        }
        
        public void DropOutEvent()
        {
            // The integer overload excludes the maximum, so ab is 0, 1 or 2, about a third each.
            int ab = Random.Range(0, 3);
            Debug.Log("b的值"+ab);
            int a;
            if (ab == 0)
            {
                 a = hitRate(rate);
            }
            else if(ab==1)
            {

                 a = hitRate(rate1);
            }
            else
            {
                 a = hitRate(rate2);
            }
            
            // buff needs an entry for every index hitRate can return, that is one per weight, or
            // this indexing fails.
            GameObject.Instantiate(buff[a], transform.position, transform.rotation);
        }
        void enemydeat()
        {
            // Deactivating also stops Update, so sinking halts wherever the enemy is after 2s.
            gameObject.SetActive(false);
            isSinking = false;
            scencemanager.allenemys.Add(gameObject);
            // The body is made non-kinematic again so a reused enemy gets normal physics.
            GetComponent<Rigidbody>().isKinematic = false;
        }
        /// <summary>
        /// 核心掉落概率函数
        /// </summary>
        /// <param name="rate"></param>
        /// <returns></returns>
        public static int hitRate(int[] rate)
        {
            // Works like boxManager.hitRate: each weight is scaled by 1000 and then divided by the
            // scaled total, so the scaling cancels out and index j is chosen with chance rate[j]
            // over the sum of all weights.
            int denominator = 1000;
            System.Random r = new System.Random();
            int sum = 0;
            int[] probabilityList = new int[rate.Length];
            for (int i = 0; i < rate.Length; i++)
            {
                int probabilityNumerator = rate[i] * denominator;
                probabilityList[i] = probabilityNumerator;
                sum += probabilityNumerator;

            }
            // r.Next(1000) gives 0 to 999, so the roll runs from 1 to 1000.
            int randPosition = 1 + r.Next(denominator);
            float upper = 0;
            float lower = 0;
            for (int j = 0; j < probabilityList.Length; j++)
            {

                lower = upper;
                upper += (float)probabilityList[j] / sum * denominator;
                if (j + 1 >= probabilityList.Length)
                {
                    // The last slice is forced to end at 1000 so that float rounding cannot leave
                    // the top rolls unmatched.
                    upper = denominator;
                }
                if (randPosition > lower && randPosition <= upper)
                {


                    return j;

                }
            }

            return 0;

        }
    }
}
