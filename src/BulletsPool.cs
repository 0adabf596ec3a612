/*
 * Creates a fixed number of inactive copies of the Bullests prefab and hands out inactive ones on
 * request. pubull must run before getpoolObj because it builds the list; it also sets the static
 * instance.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;
using UnityEngine.AI;


public class BulletsPool : MonoBehaviour
{
    public int bullesCount;
    public GameObject Bullests;
    private List<GameObject> bullPool;
    private int currentIndex = 5;
    Transform shootPoint;
    public static BulletsPool instance;
    int t;

    public void pubull()
    {
        shootPoint = GameObject.Find("Player/gunpoint").transform;
        instance = this;
        //初始化对象池
        bullPool = new List<GameObject>();
        //创建对象
        for (int i = 0; i < bullesCount; i++)
        {
            GameObject bullest = Instantiate(Bullests, transform.position, transform.rotation);
            bullest.SetActive(false);
            bullPool.Add(bullest);
        }
    }

    /// <summary>
    /// Scans in list order and returns the first inactive object, moved to this object's local
    /// position but still inactive, so the caller must activate it. Returns null when every pooled
    /// object is active.
    /// </summary>
    public GameObject getpoolObj()
    {
        for (int i = 0; i < bullPool.Count; i++)
        {
            if (bullPool[i].activeSelf == false)
            {
                bullPool[i].transform.position = transform.localPosition;
                return bullPool[i];
            }
        }
        return null;
    }

}
