/*
 * Places rooms at point Transforms and keeps pools of inactive objects. Start makes one inactive
 * copy of each allAc prefab, and startcreatEnenmy makes four of each enemy prefab. Init places the
 * first room near allPoints[0]; CreatScence later places rooms near a given position, taking
 * points from pointlist and removing each used one so no point holds two rooms. Every placed room
 * gets a new Scene, added to Globe.hx under its id and linked to its EnemyManager. scence picks a
 * room's type by a weighted roll, and its flags let the box, shop and shengtan types each be given
 * at most once.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
namespace CompleteProject
{ 
    public class sceneceManager : MonoBehaviour
    {
        public GameObject[] allscrnce;
        /// <summary>
        /// Element 0 is the reference point for Init and is never a room slot itself; every other
        /// entry, compared by reference, becomes a candidate.
        /// </summary>
        public Transform[] allPoints;
        /// <summary>
        /// Points still free for rooms; Init rebuilds it and every placed room removes its point.
        /// </summary>
        public List<Transform> pointlist;
        public static sceneceManager instance;
        public bool isattackScence;
        public float timer = 1f;

        private Transform enemyPoint;

        public GameObject[] allAc;
        /// <summary>
        /// Pool of inactive copies searched by GetScencePool; AS holds the same objects in the same
        /// order.
        /// </summary>
        public List<GameObject> allAcs = new List<GameObject>();
        public List<GameObject> AS = new List<GameObject>();

        public GameObject[] allenemy;
        /// <summary>
        /// Holds four inactive copies of each enemy prefab, in prefab order for each round;
        /// allenemys holds the same objects.
        /// </summary>
        public List<GameObject> allenemyList = new List<GameObject>();
        public List<GameObject> allenemys= new List<GameObject>();

        private GameOverManager gameover;
        /// <summary>
        /// Scratch list of candidate points near a position, refilled and cleared within each Init
        /// and CreatScence call.
        /// </summary>
        public List<Transform> sameDistancePoint = new List<Transform>();
        int scenceIndex;
        public List<Transform> cubelist = new List<Transform>(); 
        /// <summary>
        /// Relative weights for the roll in scence, one per index. hitRate divides each by their
        /// sum (130), so indices 0 to 3 come up about 57.7%, 11.5%, 7.7% and 23.1% of the time.
        /// </summary>
        public string[] rate = { "75", "15", "10", "30" };
         

        void Start()
        { 
            instance = this;
            enemyPoint = GameObject.Find("gameRoot/enemypoint").transform;
            gameover = GameObject.Find("UI/HUDCanvas").GetComponent<GameOverManager>();
            for(int i = 0; i < allAc.Length; i++)
            {
                // One inactive instance per prefab, so the pool size equals allAc.Length and
                // nothing here grows it.
                GameObject gos= Instantiate(allAc[i]);
                gos.gameObject.SetActive(false);  
                allAcs.Add(gos); 
            }
            for (int i = 0; i < allAcs.Count; i++)
            {
                AS.Add(allAcs[i]);
            }
        }
        public void startcreatEnenmy()
        {
            // Four rounds, so with 3 prefabs the list gets 12 objects ordered A, B, C, A, B, C and
            // so on; each call appends another full set.
            for(int j = 0; j < 4; j++)
            { 
                for (int i = 0; i < allenemy.Length; i++)
                {
                    GameObject gos = Instantiate(allenemy[i]);
                    gos.gameObject.SetActive(false);
                    allenemyList.Add(gos);
                }
            }
            for (int k = 0; k < allenemyList.Count; k++)
            {
                allenemys.Add(allenemyList[k]);
            }
        }
        /// <summary>
        /// Returns the first inactive pooled object, moved to pos but still inactive, so the caller
        /// must activate it; returns null when every object is active.
        /// </summary>
        public GameObject GetScencePool(Vector3 pos)
        {
            for (int i = 0; i < allAcs.Count; i++)
            {
                if (!allAcs[i].activeSelf)
                {
                    allAcs[i].transform.position = pos;
                    return allAcs[i];
                    
                }
            }
            return null;
        }
        public void Init()
        {
            if(pointlist.Count != 0)
            {
                pointlist.Clear();
            }
            for (int i = 0; i < allPoints.Length; i++)
            {
                if (allPoints[i] != allPoints[0])
                {
                    pointlist.Add(allPoints[i]);
                    float disPlayerPoint = Vector3.Distance(allPoints[0].position, allPoints[i].position);
                    // Points within 21.05 units of the reference point become candidates for the
                    // first room.
                    if (disPlayerPoint <= 21.05f)
                    {
                        sameDistancePoint.Add(allPoints[i]);
                    }
                }
            }
            // Ranges from 0 to 3 because the int max is exclusive, so at least four candidates
            // must lie within range.
            int pointIndex = Random.Range(0, 4);
            int prefabIndex = Random.Range(0, allscrnce.Length);
            GameObject temp = Instantiate(allscrnce[prefabIndex]);
            // Layer 13 is the same layer scence gives on an index-0 roll.
            temp.layer = 13;
            temp.transform.position = sameDistancePoint[pointIndex].position;
            temp.transform.rotation = sameDistancePoint[pointIndex].rotation;
            // The Scene record ties the room to its point; its id keys Globe.hx and is copied to
            // the EnemyManager so the two can be matched.
            Scene scene = new Scene();

            temp.gameObject.GetComponent<EnemyManager>().sc = scene;
            scene.id = Globe.getID();
            scene.trans = sameDistancePoint[pointIndex];
            Globe.hx.Add(scene.id, scene);
            temp.gameObject.GetComponent<EnemyManager>().sceneId = scene.id;

            // Removes the chosen point from the free list so CreatScence cannot place a second
            // room there.
            for (int i = 0; i < pointlist.Count; i++)
            {          
                        if (pointlist[i] == sameDistancePoint[pointIndex])
                        {
                            pointlist.Remove(pointlist[i]);
                        }
            }
            sameDistancePoint.Clear();
        }

        /// <summary>
        /// Collects free points within 20 units of point. If at most three are found, it places
        /// either two rooms or one at each found point, and each used point leaves pointlist. The
        /// first room placed can become the door to the next main level.
        /// </summary>
        public void CreatScence(Vector3 point)
        {    
            for (int i = 0; i < pointlist.Count; i++)
            {
                float dis = Vector3.Distance(point, pointlist[i].position);
                if(dis <= 20f)
                {
                    sameDistancePoint.Add(pointlist[i]);
                }      
            }
            // Rooms are placed only when there are three or fewer nearby free points; with four or
            // more, nothing is created and the list is just cleared. With fewer than two, the loop
            // below places what it can.
            if (sameDistancePoint.Count <= 3)
            {
                // Yields 2 or 3 because the upper bound is exclusive; 3 always takes the per-point
                // branch.
                int texSceneCount = Random.Range(2, 4);
                if (texSceneCount == 2 && sameDistancePoint.Count >= 2)
                {
                    int firstIndex = Random.Range(0, 2);
                    GameObject temp = Instantiate(allscrnce[0]);
                    temp.transform.position = sameDistancePoint[firstIndex].position;
                    temp.transform.rotation = sameDistancePoint[firstIndex].rotation;
                    Scene scene = new Scene();

                    scene.id = Globe.getID();  
                    scene.id = Globe.id++;
                    scene.trans = sameDistancePoint[firstIndex];
                    
                    Globe.hx.Add(scene.id, scene);
                    temp.gameObject.GetComponent<EnemyManager>().sceneId = scene.id;
                    temp.gameObject.GetComponent<EnemyManager>().sc = scene;
                 
                    // Removing the point from both lists before the second placement keeps the
                    // second room off it.
                    pointlist.Remove(sameDistancePoint[firstIndex]);
                    sameDistancePoint.Remove(sameDistancePoint[firstIndex]);

                    // Always 0. After the removal, index 0 is the other of the first two
                    // candidates: with [A, B, C] and firstIndex 1, B is taken and the second room
                    // goes on A.
                    int secondIndex = Random.Range(0, 1);
                    GameObject temp2 = Instantiate(allscrnce[0]);
                    // When timer is 1, every fifth screening value (including 0) marks the first
                    // room as a door on layer 12 and moves on to the next main level; otherwise it
                    // gets layer 20. With another timer scence types it; the second room always
                    // gets its type from scence. timer is never changed in this class.
                    if (timer == 1)
                    {
                        if (gameover.screening % 5 == 0)
                        {
                            temp.layer = 12;
                            temp.GetComponent<EnemyManager>().isdor = true;
                            gameover.screening = 0;
                            gameover.mainScreening++;
                            DataManager.player.bigSceneLevel = gameover.mainScreening;
                        }
                        else
                        {
                            temp.layer = 20;
                        }
                    }else
                        scence(temp);
                    scence(temp2);
                    temp2.transform.position = sameDistancePoint[secondIndex].position;
                    temp2.transform.rotation = sameDistancePoint[secondIndex].rotation;
                    Scene scene2= new Scene();
                    scene2.id = Globe.getID();
                    scene2.trans = sameDistancePoint[secondIndex];

                    Globe.hx.Add(scene2.id, scene2);
                    temp2.gameObject.GetComponent<EnemyManager>().sceneId = scene2.id;
                    temp2.gameObject.GetComponent<EnemyManager>().sc = scene2;
                    pointlist.Remove(sameDistancePoint[secondIndex]);
                    sameDistancePoint.Remove(sameDistancePoint[secondIndex]);

                }else
                {

                    // Runs at most three times because this branch only runs when the count is 3
                    // or less; index 0 follows the door rule, and 1 and 2 always go through
                    // scence.
                    for (int i = 0; i < sameDistancePoint.Count; i++)
                    {
                        GameObject temp = Instantiate(allscrnce[0]);
                        if (i == 0)
                        {
                            temp.transform.position = sameDistancePoint[0].position;
                            temp.transform.rotation = sameDistancePoint[0].rotation;
                            Scene scene = new Scene();
                            scene.id = Globe.getID();
                            scene.trans = sameDistancePoint[0];

                            Globe.hx.Add(scene.id, scene);
                            temp.gameObject.GetComponent<EnemyManager>().sceneId = scene.id;
                            temp.gameObject.GetComponent<EnemyManager>().sc = scene;
                            if (timer == 1)
                            {
                                if (gameover.screening % 5 == 0)
                                {
                                    temp.layer = 12;
                                    gameover.screening = 0;
                                    gameover.mainScreening++;
                                    DataManager.player.bigSceneLevel = gameover.mainScreening;
                                    temp.GetComponent<EnemyManager>().isdor = true;
                                }
                                else
                                {
                                    temp.layer = 20;
                                }
                            }
                            else
                                scence(temp);

                        }
                        else if (i == 1)
                        {
                            temp.transform.position = sameDistancePoint[1].position;
                            temp.transform.rotation = sameDistancePoint[1].rotation;
                            Scene scene = new Scene();
                            scene.id = Globe.getID();
                            scene.trans = sameDistancePoint[1];

                            Globe.hx.Add(scene.id, scene);
                            temp.gameObject.GetComponent<EnemyManager>().sceneId = scene.id;
                            temp.gameObject.GetComponent<EnemyManager>().sc = scene;
                
                            
                            scence(temp);
                            
                        }
                        else if (i == 2)
                        {
                            temp.transform.position = sameDistancePoint[2].position;
                            temp.transform.rotation = sameDistancePoint[2].rotation;
                            Scene scene = new Scene();
                            scene.id = Globe.getID();
                            scene.trans = sameDistancePoint[2];

                            Globe.hx.Add(scene.id, scene);
                            temp.gameObject.GetComponent<EnemyManager>().sceneId = scene.id;
                            temp.gameObject.GetComponent<EnemyManager>().sc = scene;
                  
                            scence(temp);
                           
                        }

                        // Only pointlist shrinks here, so sameDistancePoint keeps its indices for
                        // the rest of the loop.
                        pointlist.Remove(sameDistancePoint[i]);
                    }

                }
            }

            sameDistancePoint.Clear();
        }
        /// <summary>
        /// Rerolls until the layer is no longer 14, so an object on any other layer is left as is.
        /// Index 1 needs box and index 2 needs isshopScence. Any other nonzero roll, including a 1
        /// or 2 whose flag is spent, gives layer 19 while isshengtan holds. Once all three flags
        /// are spent, only a 0 roll ends the loop, with layer 13.
        /// </summary>
        public void scence(GameObject go)
        {
            while (go.layer == 14)
            {
                int index = hitRate(rate);
                if (index == 0)
                {
                    go.layer = 13;
                }
                else if (index == 1 && box)
                {
                    go.layer = 17;
                    box = false;
                }
                else if (index == 2 && isshopScence)
                {
                    go.layer = 18;
                    isshopScence = false;
                }
                else if (isshengtan)
                {
                    go.layer = 19;
                    isshengtan = false;
                }
            }
        }

        /// <summary>
        /// Each flag is cleared when its type is given, so layers 17, 18 and 19 each come from
        /// scence at most once per manager.
        /// </summary>
        public bool box = true;
        public bool isshopScence = true;
        public bool isshengtan = true;

        // One generator serves every call, so calls made close together still give new rolls.
        static System.Random ram = new System.Random(); // 随机数
        /// <summary>
        /// Scales each weight by 1000, then walks cumulative intervals rescaled to 1..1000 and
        /// returns the index whose interval (lower, upper] holds a random number from 1 to 1000.
        /// With the default rate the bounds are about 576.9, 692.3, 769.2 and 1000, so a draw of
        /// 700 returns 2.
        /// </summary>
        public static int hitRate(System.String[] rate)
        {
            int denominator = 1000; // 分母数，probabilityList中概率数归一，按best case分母数为1000
            int sum = 0; // 相对概率列表概率数之和
            int probabilityNumerator;
            int[] probabilityList = new int[rate.Length];
            for (int i = 0; i < rate.Length; i++)
            {
                // Parsed with the invariant culture, so "0.95"-style strings read the same on every
                // device.
                probabilityNumerator = (int)(float.Parse(rate[i], System.Globalization.CultureInfo.InvariantCulture) * denominator);
                probabilityList[i] = probabilityNumerator;
                sum += probabilityNumerator;
            }
            int randPosition;
            randPosition = 1 + ram.Next(denominator);// 可以是denominator，但是我感觉人们习惯从1开始，万一真能抽中0号item，用户没法接受
            float upper = 0;
            float lower = 0;
            for (int i = 0; i < probabilityList.Length; i++)
            {
                lower = upper;
                upper += ((float)probabilityList[i] / sum) * denominator; // 概率转为百分比，计算每个需要的概率区间值，并存储
                if(i+1 >= probabilityList.Length)
                {
                    // The last bound is forced to 1000 so float rounding can never leave a top
                    // draw outside every interval.
                    upper = denominator;
                }
                if (lower < randPosition && randPosition <= upper)
                { // rand数在区间内则获取对应的result中的值
                    return i;
                }
            }
            // Reached only if no interval matches, e.g. when all weights are zero and the bounds
            // become NaN.
            return 0;
        }

    }

}
