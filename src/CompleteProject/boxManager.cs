/*
 * Runs a treasure chest. When the player touches it, it plays the open animation, picks a reward
 * with hitRate, spawns it and shows a reward panel whose button closes the panel and destroys the
 * chest. Rewards are either gold (index 0, spawned several times) or one item from allbuff. The
 * weight array is chosen by whichever of isr1, isr2 or isr3 is checked first. timer gives a 50%
 * chance of an ad panel and otherwise spawns a reward and destroys the chest. The ad panel's look
 * button waits up to 15s for a rewarded video and, if one becomes available, asks for it to be
 * shown.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.UI;

namespace CompleteProject
{
    /// <summary>
    /// 随机产生宝箱里面的物品道具。但是每一次产生的物品出现概率不同，通过数组的调节可以进行更改。
    /// </summary>
    public class boxManager : MonoBehaviour
    {

        /// <summary>
        /// Each chest sets this shared static in Start, so it refers to the last chest that
        /// started.
        /// </summary>
        public static boxManager instance;
        private Animator anim;

        public GameObject panel;
        GameObject adrewordPanel;//激励广告界面
        GameObject panelAdlOaing;//触发广告播放界面

        /// <summary>
        /// 激励广告的名称，用于产生的道具
        /// </summary>
        Text names;
        /// <summary>
        /// 激励广告的数量
        /// </summary>
        Text count;
        /// <summary>
        /// 道具数组的集合，存放于推到开关上
        /// </summary>
        public GameObject[] allbuff;
        /// <summary>
        /// 道具掉落概率1
        /// </summary>
        public int[] rate;
        /// <summary>
        /// 道具掉落概率2
        /// </summary>
        public int[] rate2;
        /// <summary>
        /// 道具掉落概率3
        /// </summary>
        public int[] rate3;
        /// <summary>
        /// Checked in order isr1, isr2, isr3; if none is set, the pick stays 0 and the reward is
        /// gold.
        /// </summary>
        public bool isr1;
        public bool isr2;
        public bool isr3;

        /// <summary>
        /// Cleared on the first player contact so the chest opens once; only the end of OffTimer
        /// sets it again.
        /// </summary>
        private bool isopen = true;
        private float time;
        GameObject panels;
        GameObject image;
        Button ok;
        Button back;

        GameObject menupanel;//菜单主界面

        Button adrewbtn;//关闭增加4种道具
        // Use this for initialization
		void Start()
		{
            instance = this;
            anim = GetComponent<Animator>();
            menupanel = GameObject.Find("UI/MenuCanvas");
            adrewordPanel = menupanel.transform.Find("adreword").gameObject;
            count = menupanel.transform.Find("adreword/ad/count").GetComponent<Text>();
            names = menupanel.transform.Find("adreword/ad/Text").GetComponent<Text>();
            adrewbtn = menupanel.transform.Find("adreword/Bu").GetComponent<Button>();
            panel = GameObject.Find("UI/MenuCanvas/Panel1");
            panels = menupanel.transform.Find("adpanel").gameObject;
            image = menupanel.transform.Find("adpanel/boximage").gameObject;
            ok = menupanel.transform.Find("adpanel/boximage/look").GetComponent<Button>();
            back = menupanel.transform.Find("adpanel/boximage/back").GetComponent<Button>();
            panelAdlOaing = panel.transform.Find("img_circle_bg").gameObject;

            // Index 0 dominates: with rate, the total is 359, so gold comes up about 300/359, or
            // 84%, of the time, and index 7 about 0.3%.
            rate = new int[8] { 300, 10, 10, 20, 10, 5,3,1};
            rate2 = new int[8] { 300, 10, 10, 10, 20, 10, 5, 3 };
            rate3= new int[8] { 300, 10, 10, 5, 10, 20, 10, 5 };
        }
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
        void backevent()
        {
            panels.SetActive(false);
            image.SetActive(false);
            Destroy(this.gameObject);
        }
        void OnTriggerEnter(Collider other)
		{
            // The animator check keeps the chest from opening when Start found no Animator.
            if (other.gameObject.tag == "Player" && anim != null && isopen)
            {
                isopen = false;
                anim.SetBool("isopen", true);
                // The "isopen" animator flag is cleared after one second so the open animation is
                // not held on.
                Invoke("ainEvent", 1f);
                adjiangli();
            }
		}
        void ainEvent()
        {
            anim.SetBool("isopen", false);
        }
        public void timer(GameObject go)
        {
            
            // Both arguments are ints, so the integer overload returns 0 to 99; 0 to 49 give a
            // below 0.5, a 50% chance of the ad panel.
            float  timedi = UnityEngine.Random.Range(0, 100);
            float a = timedi / 100;
            if (a < 0.5)
            {
                panels.SetActive(true);
                image.SetActive(true);
                // The ad buttons are shared by every chest, so they serve the one that shows them.
                ok.onClick.RemoveAllListeners();
                ok.onClick.AddListener(look);
                back.onClick.RemoveAllListeners();
                back.onClick.AddListener(backevent);
            }
            else
            {
                int a1 = 0;
                if (isr1)
                {
                    a1 = hitRate(rate);
                }
                else if (isr2)
                {
                    a1 = hitRate(rate2);
                }
                else if (isr3)
                {
                    a1 = hitRate(rate3);
                }
                // Gold drops as three copies here and as six copies in adjiangli.
                if (a1 == 0)
                {
                    for (int i = 0; i < 3; i++)
                    {
                        GameObject.Instantiate(allbuff[0], gameObject.transform.position, this.transform.rotation);
                    }
                }
                else
                {
                    GameObject.Instantiate(allbuff[a1], gameObject.transform.position, this.transform.rotation);
                }
                // Destroying the chest right after spawning means this branch runs at most once
                // per chest.
                Destroy(this.gameObject);
            }
        }

        IEnumerator OffTimer()
        {
            // Each frame checks whether a rewarded video can be watched; the loop ends as soon as
            // one can, or after 15 seconds of accumulated frame time.
            while (time < 15f)
            {
                if (TapDaqManager.inst.CanWatchVideoForFreeCredits())
                {
                    break;
                }
                time += Time.deltaTime;
                yield return null;
            }
            // The loading indicator is hidden whether the wait ended on success or on timeout; the
            // video is requested only if it is available now.
            panelAdlOaing.SetActive(false);
            if (TapDaqManager.inst.CanWatchVideoForFreeCredits())
            {
                TapDaqManager.inst.PrepareToShowRewardedVideoMerchantItem();
            }
            // time is reset so a later look waits the full 15 seconds again.
            time = 0;
            isopen = true;
        }
        void Update()
		{
          
		}
        //看视频
        public void adjiangli()
        {
            // The panel's button is re-bound each time so it closes and destroys this chest, not
            // one that used the panel before.
            adrewordPanel.SetActive(true);
            adrewbtn.gameObject.SetActive(true);
            adrewbtn.onClick.RemoveAllListeners();
            adrewbtn.onClick.AddListener(add);
            // The label and the spawned items come from the same pick, so the panel matches what
            // was dropped.
            int a1 = 0;
            if (isr1)
            {
                a1 = hitRate(rate);
            }
            else if (isr2)
            {
                a1 = hitRate(rate2);
            }
            else if (isr3)
            {
                a1 = hitRate(rate3);
            }
            if (a1 == 0)
            {
                names.text = "金币X";
                count.text = (6).ToString();
            }
            else
            {
                names.text = "枪械X";
                count.text = "1";
            }
            if (a1 == 0)
            {
                for (int i = 0; i < 6; i++)
                {
                    GameObject.Instantiate(allbuff[0], gameObject.transform.position, this.transform.rotation);
                }
            }
            else
            {
                GameObject.Instantiate(allbuff[a1], gameObject.transform.position, this.transform.rotation);
            }
        }

        /// <summary>
        /// Hides the reward panel and its button and removes the chest for good.
        /// </summary>
        void add()
        {
            adrewbtn.gameObject.SetActive(false);
            adrewordPanel.SetActive(false);
            Destroy(this.gameObject);
        }
        void look()
        {
            // Shows the loading indicator that OffTimer hides when it finishes.
            panelAdlOaing.SetActive(true);
            StartCoroutine(OffTimer());
        }

        /// <summary>
        /// 核心掉落概率函数，抽象逻辑
        /// </summary>
        /// <param name="rate">掉落权重数组从低级到高级</param>
        /// <returns></returns>
        public static int hitRate(int[] rate)
        {
            int denominator = 1000;
            System.Random r = new System.Random();
            int sum = 0;
            int[] probabilityList = new int[rate.Length];
            for (int i = 0; i < rate.Length; i++)
            {
                // The product grows with the weight: a weight above about 2.1 million overflows
                // int.
                int probabilityNumerator = rate[i] * denominator;
                probabilityList[i] = probabilityNumerator;
                sum += probabilityNumerator;
            }
            // The roll is an integer from 1 to 1000. Each index j owns the slice (lower, upper] of
            // that range, sized by its share of the total weight.
            int randPosition = 1 + r.Next(denominator);
            float upper = 0;
            float lower = 0;
            for (int j = 0; j < probabilityList.Length; j++)
            {
                lower = upper;
                upper += (float)probabilityList[j] / sum * denominator;
                // The last slice is forced up to 1000 so that float rounding never leaves a roll
                // without a slice.
                if (j + 1 >= probabilityList.Length)
                {
                    upper = denominator;
                }
                if (randPosition > lower && randPosition <= upper)
                    return j;
            }
            // Reached only if no slice matched; index 0 is the fallback.
            return 0;
        }
    }
}
