/*
 * Runs one room's enemies, choosing its behaviour by the object's layer. On layer 13, Start places
 * a wave from the sceneceManager pool. After the player enters the trigger, Update rolls for more
 * waves each time sc.enemyCount reaches 0, then hides door1 and, in all but the last stage, drops
 * a chest through item. On layer 12, Start spawns one boss under enemyPoint, and Update later
 * places bossdoor and hides door1. Weighted picks go through hitRate, which INit and item share.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.AI;

namespace CompleteProject
{
    public class EnemyManager : MonoBehaviour
    {
        /// <summary>
        /// InIts, INit and CreatBoss set sc.enemyCount; Update acts only once it reads 0.
        /// </summary>
        public Scene sc;
        /// <summary>
        /// Copied into EnemyHealth.ID of each enemy that InIts, INit and CreatBoss bring in.
        /// </summary>
        public int sceneId;
        private int count;
        public GameObject[] baoxiang;
        public GameObject[] allenemy;                    // The enemy prefabs to be spawned.
        public float spawnTime = 3f;
        public Transform enemyCreatPoint;
        /// <summary>
        /// Only children of this transform count in Update's childCount checks. Enemies moved by
        /// InIts are not parented here.
        /// </summary>
        public Transform enemyPoint;
        /// <summary>
        /// Start overwrites this with the child named "door", so an Inspector value doesn't
        /// survive.
        /// </summary>
        public Transform door1;
        public GameObject[] boss;
        public GameObject bossdoor;
        private List<Transform> pointList = new List<Transform>();
        private List<GameObject> enemy = new List<GameObject>();
        /// <summary>
        /// Lets Update place bossdoor only once.
        /// </summary>
        public bool isdor = true;
        /// <summary>
        /// Only CreatBoss fills this list; a non-empty list enables the bossdoor branch in Update.
        /// </summary>
        private List<GameObject> bossList = new List<GameObject>();
        public List<string> rates;
        /// <summary>
        /// isone, isthree, isfour and isfive mark the stage of the extra-wave sequence. At most one
        /// is true at a time, and each successful roll moves to the next.
        /// </summary>
        public bool isone;
        private bool isthree;
        private bool isfour;
        private bool isfive;
        /// <summary>
        /// Once set, Update stops rolling for extra waves in this room.
        /// </summary>
        private bool isover;
        /// <summary>
        /// Set by OnTriggerEnter, so no wave rolls happen before the player enters.
        /// </summary>
        private bool isplay;
        public Transform[] allenemyCreatPoint;
        private Transform trigger;
        /// <summary>
        /// Weight strings read by hitRate; INit and item index their prefab arrays with the same
        /// result.
        /// </summary>
        public string[] rate;
        public float timer;
        private SphereCollider[] col;
        private sceneceManager scencemanager;
        private GameOverManager gameovers;
        private bool isvoke;
        // Use this for initialization 
        void Awake()
        {
            isone = false;
        }
        void Start()
        {
            scencemanager = GameObject.Find("gameRoot/scenceMannager").GetComponent<sceneceManager>();
            gameovers = GameObject.Find("UI/HUDCanvas").GetComponent<GameOverManager>();
            door1 = transform.Find("door");
            int layer = gameObject.layer;
            // Update and OnTriggerEnter act only on layers 12 and 13, so on these layers door1
            // stays hidden.
            if (layer == 14 || layer == 17 || layer == 18 || layer == 19 || layer == 20)
            {
                door1.gameObject.SetActive(false);
            }
            // The first wave is placed before the player arrives, and isone arms the first roll in
            // Update.
            if (gameObject.layer == 13)
            {
                InIts();
                isone = true;
            }
            if (gameObject.layer == 12)
            {
                CreatBoss();
            }
        }

        public void InIts()
        {

            // Random.Range with ints excludes the upper bound, so a wave is 4 or 5 enemies, or
            // as many as the pool still holds.
            int count = Mathf.Min(Random.Range(4, 6), scencemanager.allenemys.Count);
            sc.enemyCount = count;
            // Enemies come from the shared pool in sceneceManager, not from prefabs. An empty pool
            // spawns nothing, and enemyCount is 0.
            if (scencemanager.allenemys.Count != 0)
            {
                for (int i = 0; i < count; i++)
                {
                    // The offset is 0 to 3 units on x and z, which gives 16 spots, so two enemies
                    // can land on one spot.
                    int pos_x = Random.Range(0, 4);
                    int pos_z = Random.Range(0, 4);
                    // The index is drawn fresh on every pass, and the entry is removed at the end
                    // of the pass.
                    int l = Random.Range(0, scencemanager.allenemys.Count);
                    scencemanager.allenemys[l].gameObject.SetActive(true);
                    scencemanager.allenemys[l].GetComponent<EnemyHealth>().ID = sceneId;
                    // A pooled enemy killed earlier is revived; a living one keeps its health.
                    if (scencemanager.allenemys[l].GetComponent<EnemyHealth>().currentHealth <= 0)
                    {
                        scencemanager.allenemys[l].GetComponent<EnemyHealth>().currentHealth = 100;
                        scencemanager.allenemys[l].GetComponent<EnemyHealth>().bloom.value = 100;
                        scencemanager.allenemys[l].GetComponent<Animator>().SetBool("iswalking", true);
                        scencemanager.allenemys[l].GetComponent<EnemyHealth>().isDead = false;
                    }
                    // The position is set while the NavMeshAgent is still off
                    // (GameOverManager.Init turns it off when pooling), and the agent is turned on
                    // afterwards.
                    scencemanager.allenemys[l].transform.position = transform.localPosition + new Vector3(pos_x, 0, pos_z);
                    scencemanager.allenemys[l].GetComponent<NavMeshAgent>().enabled = true;
                    // Going back to the pool sends no exit message, so the player's range is cleared.
                    scencemanager.allenemys[l].GetComponent<EnemyAttack>().playerInRange = false;
                    if (scencemanager.allenemys[l].GetComponent<enemyshoot>().enabled)
                    {
                        scencemanager.allenemys[l].GetComponent<enemyshoot>().shootPS();
                    }
                    // Removing the entry stops one enemy from being picked twice. Because Min
                    // capped count at the pool size, the list never empties mid-loop.
                    scencemanager.allenemys.Remove(scencemanager.allenemys[l]);


                }
            }
        }

        /// <summary>
        /// Builds a wave of 4 to 6 new instances from allenemy instead of the pool, picking each
        /// prefab by hitRate(rate). For example, rate {"0.6","0.4"} gives prefab 0 about 60% of the
        /// time.
        /// </summary>
        public void INit()
        {
            int a = 0;
            int count = Random.Range(4, 7);
            sc.enemyCount = count;
            for (int i = 0; i < count; i++)
            {
                int pos_x = Random.Range(0, 8);
                int pos_z = Random.Range(0, 8);
                // The result indexes allenemy, so rate's entries line up with the prefabs. These
                // instances aren't parented, so they don't count in enemyPoint.childCount.
                int random = hitRate(rate);
                if (random == 0)
                {
                    a = 0;
                    GameObject g = Instantiate(allenemy[a]);
                    g.GetComponent<EnemyHealth>().ID = sceneId;
                    g.transform.position = transform.localPosition + new Vector3(pos_x, 0, pos_z);
                    g.GetComponent<NavMeshAgent>().enabled = true;

                }
                else if (random == 1)
                {
                    a = 1;
                    GameObject g = Instantiate(allenemy[a]);
                    g.GetComponent<EnemyHealth>().ID = sceneId;
                    g.transform.position = transform.localPosition + new Vector3(pos_x, 0, pos_z);
                    g.GetComponent<NavMeshAgent>().enabled = true;
                    if (g.GetComponent<enemyshoot>().enabled)
                    {
                        g.GetComponent<enemyshoot>().shootPS();
                    }

                }
                else if (random == 2)
                {
                    a = 2;
                    GameObject g = Instantiate(allenemy[a]);
                    g.GetComponent<EnemyHealth>().ID = sceneId;
                    g.transform.position = transform.localPosition + new Vector3(pos_x, 0, pos_z);
                    g.GetComponent<NavMeshAgent>().enabled = true;
                    if (g.GetComponent<enemyshoot>().enabled)
                    {
                        g.GetComponent<enemyshoot>().shootPS();
                    }


                }
                else if (random == 3)
                {
                    a = 3;
                    GameObject g = Instantiate(allenemy[a]);
                    g.GetComponent<EnemyHealth>().ID = sceneId;
                    g.transform.position = transform.localPosition + new Vector3(pos_x, 0, pos_z);
                    g.GetComponent<NavMeshAgent>().enabled = true;
                    if (g.GetComponent<enemyshoot>().enabled)
                    {
                        g.GetComponent<enemyshoot>().shootPS();
                    }

                }
                else if (random == 4)
                {
                    a = 4;
                    GameObject g = Instantiate(allenemy[a]);
                    g.GetComponent<EnemyHealth>().ID = sceneId;
                    g.transform.position = transform.localPosition + new Vector3(pos_x, 0, pos_z);
                    g.GetComponent<NavMeshAgent>().enabled = true;
                    if (g.GetComponent<enemyshoot>().enabled)
                    {
                        g.GetComponent<enemyshoot>().shootPS();
                    }

                }
                else if (random == 5)
                {
                    a = 5;
                    GameObject g = Instantiate(allenemy[a]);
                    g.GetComponent<EnemyHealth>().ID = sceneId;
                    g.transform.position = transform.localPosition + new Vector3(pos_x, 0, pos_z);
                    g.GetComponent<NavMeshAgent>().enabled = true;
                    if (g.GetComponent<enemyshoot>().enabled)
                    {
                        g.GetComponent<enemyshoot>().shootPS();
                    }

                }
                else if (random == 6)
                {
                    a = 6;
                    GameObject g = Instantiate(allenemy[a]);
                    g.GetComponent<EnemyHealth>().ID = sceneId;

                    g.GetComponent<NavMeshAgent>().enabled = true;
                    g.transform.position = transform.localPosition + new Vector3(pos_x, 0, pos_z);
                    if (g.GetComponent<enemyshoot>().enabled)
                    {
                        g.GetComponent<enemyshoot>().shootPS();
                    }

                }


            }
        }
        /// <summary>
        /// Parents the new enemy under enemyPoint, so it counts in Update's childCount checks. It
        /// sets no ID and leaves sc.enemyCount alone.
        /// </summary>
        void Spawn(Vector3 pos)
        {
            int index = Random.Range(0, allenemy.Length - 1);
            GameObject go = Instantiate(allenemy[index]);
            go.transform.position = pos;
            go.transform.SetParent(enemyPoint);
        }
        void OnTriggerEnter(Collider other)
        {
            if (other.gameObject.tag == "Player")
            {

                if (gameObject.layer == 12 || gameObject.layer == 13)
                {
                    // Every SphereCollider on this object is switched off, so these colliders
                    // can't fire the entry again. isplay then lets Update start rolling.
                    door1.gameObject.SetActive(true);
                    col = gameObject.GetComponents<SphereCollider>();
                    foreach (var item in col)
                    {
                        item.enabled = false;
                    }
                    isplay = true;
                }
            }
        }
        void Update()
        {
            if (gameObject.layer == 12 || gameObject.layer == 13)
            {
                // Once a boss exists and sc.enemyCount is 0, bossdoor is placed at this object as
                // its child; isdor limits this to once.
                if (bossList.Count != 0)
                {
                    if (isdor && gameObject.layer == 12 && sc.enemyCount == 0)
                    {
                        GameObject ge = Instantiate(bossdoor, gameObject.transform.position, transform.rotation);
                        ge.gameObject.transform.SetParent(transform);
                        isdor = false;
                    }
                }

                // The rolls repeat every frame while sc.enemyCount is 0. A failed roll with
                // children still under enemyPoint does nothing, so it is tried again next frame.
                if (!isover)
                {
                    if (isplay)
                    {
                        if (sc.enemyCount == 0)
                        {

                            // Random.Range(1, 10) gives 1 to 9, so a roll of 6 or less passes 6
                            // times in 9. With no children under enemyPoint, the first frame
                            // decides: a new wave, or door1 hidden, a chest dropped and the room
                            // finished.
                            if (isone && !isthree && !isfour && !isfive)
                            {
                                int shengMonsterRate = 0;
                                shengMonsterRate = Random.Range(1, 10);
                                if (shengMonsterRate <= 6)
                                {
                                    InIts();
                                    isone = false;
                                    isthree = true;
                                }
                                else if (enemyPoint.childCount == 0)
                                {
                                    door1.gameObject.SetActive(false);
                                    item(hub.overattack);
                                    isover = true;
                                    isthree = false;
                                }

                            }
                            else if (!isone && isthree && !isfive && !isfour)
                            {
                                int shengMonsterRate = 0;
                                shengMonsterRate = Random.Range(1, 10);
                                // Both rolls must pass: 6/9 × 4/9 = 24/81, about 30%.
                                int secondRate = Random.Range(1, 10);
                                if (shengMonsterRate <= 6 && secondRate <= 4)
                                {
                                    InIts();
                                    isthree = false;
                                    isfour = true;
                                }
                                else if (enemyPoint.childCount == 0)
                                {
                                    door1.gameObject.SetActive(false);
                                    isover = true;
                                    item(hub.overattack);
                                    isfour = false;
                                }

                            }
                            else if (!isone && !isthree && isfour && !isfive)
                            {
                                int shengMonsterRate = 0;
                                shengMonsterRate = Random.Range(1, 10);
                                int secondRate = Random.Range(1, 10);
                                // Three rolls: 6/9 × 4/9 × 2/9 = 48/729, about 6.6%.
                                int thirdRate = Random.Range(1, 10);
                                if (shengMonsterRate <= 6 && secondRate <= 4 && thirdRate <= 2)
                                {
                                    InIts();
                                    isfour = false;
                                    isfive = true;
                                }
                                else if (enemyPoint.childCount == 0)
                                {
                                    door1.gameObject.SetActive(false); isover = true;
                                    item(hub.overattack);
                                    isfive = false;
                                }

                            }
                            else if (!isone && isfive)
                            {
                                int shengMonsterRate = 0;
                                shengMonsterRate = Random.Range(1, 10);
                                int secondRate = Random.Range(1, 10);
                                int thirdRate = Random.Range(1, 10);
                                // Four rolls, 144/6561, about 2.2%. Success spawns a last wave and
                                // ends the room at once, with door1 hidden and no chest. Failure
                                // has no else branch, so this stage re-rolls every frame until it
                                // passes.
                                int fourthRate = Random.Range(1, 10);
                                if (shengMonsterRate <= 6 && secondRate <= 4 && thirdRate <= 2 && fourthRate <= 3)
                                {
                                    InIts();
                                    isover = true;
                                    isfive = false;
                                    door1.gameObject.SetActive(false);
                                }


                            }

                        }

                    }
                }
                // On layer 12 none of the stage flags is ever set, so this step hides door1 as
                // soon as sc.enemyCount reads 0.
                if (!isone && !isfive && !isthree)
                {
                    if (sc.enemyCount == 0)
                    {
                        door1.gameObject.SetActive(false);
                    }
                }
            }
        }
        /// <summary>
        /// The int Random.Range excludes only boss.Length, so every boss index can come up.
        /// bossList records the boss for Update's bossdoor check.
        /// </summary>
        public void CreatBoss()
        {
            int a = Random.Range(0, boss.Length);
            GameObject g = Instantiate(boss[a], transform.position, transform.rotation);
            g.transform.SetParent(enemyPoint);
            sc.enemyCount = 1;
            g.GetComponent<EnemyHealth>().ID = sceneId;
            bossList.Add(g);
        }
        // One generator serves every call, so calls made in quick succession still differ.
        static System.Random rd = new System.Random();
        /// <summary>
        /// Returns an index into rate, with odds proportional to its weight. Each string becomes
        /// thousandths, the weights are rescaled to fill 1..1000, and a draw in 1..1000 picks a
        /// slice. Example: {"0.5","0.3","0.2"} gives slices (0,500], (500,800] and (800,1000], and
        /// a draw of 650 returns 1.
        /// </summary>
        public static int hitRate(string[] rate)
        {
            int denominator = 1000;
            int sum = 0;
            int[] probabilityList = new int[rate.Length];
            for (int i = 0; i < rate.Length; i++)
            {
                // Parsed with the invariant culture, so "0.5" reads the same on every device.
                int probabilityNumerator = (int)(float.Parse(rate[i], System.Globalization.CultureInfo.InvariantCulture) * denominator);
                probabilityList[i] = probabilityNumerator;
                sum += probabilityNumerator;
            }
            // Next(1000) gives 0..999, so randPosition runs 1..1000 to match the (lower, upper]
            // slices.
            int randPosition = 1 + rd.Next(denominator);
            float upper = 0;
            float lower = 0;
            for (int j = 0; j < probabilityList.Length; j++)
            {
                lower = upper;
                // Dividing by sum means the weights needn't add to 1: {"1","1"} gives 1000 each, a
                // sum of 2000, and two slices of 500.
                upper += ((float)probabilityList[j] / sum * denominator);
                if (j + 1 >= probabilityList.Length)
                {
                    // Pinning the last bound to 1000 closes any gap that float rounding leaves at
                    // the top.
                    upper = denominator;
                }
                if (lower < randPosition && randPosition <= upper)
                {
                    return j;
                }

            }
            // An empty rate array skips both loops and returns 0.
            return 0;
        }

        /// <summary>
        /// Only hub.overattack does anything: it drops one chest at a spot taken from
        /// allenemyCreatPoint.
        /// </summary>
        private void item(hub hub)
        {
            switch (hub)
            {
                case hub.noattack:
                    break;
                case hub.attacking:
                    break;
                case hub.overattack:
                    int a = Random.Range(0, allenemyCreatPoint.Length - 1);
                    int index = hitRate(rate);
                    // hitRate's result indexes baoxiang directly, so rate must not have more
                    // entries than baoxiang.
                    Instantiate(baoxiang[index], allenemyCreatPoint[a].transform.position, allenemyCreatPoint[a].transform.rotation);
                    break;
                default:
                    break;
            }
        }

    }
}
