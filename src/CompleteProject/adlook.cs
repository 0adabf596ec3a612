/*
 * Runs a panel interaction that spawns a random gun and levels up the current character's stats.
 * okEvent hides the panels and disables this object's BoxCollider. It then either shows
 * panelAdlOaing for five seconds or calls the manager's PrepareToShowRewardedVideo. OffTimer,
 * creatGun and the countdown in Update each turn the collider back on. adl raises the stored skill
 * level by one, and levelPro picks the stat that grows from its last digit, writes the record back
 * and shows an effect that Update hides after two seconds.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.UI;
    
	
namespace CompleteProject
{
    public class adlook : MonoBehaviour
    {
        /// <summary>
        /// Assigned in Start, so it stays null until this component's Start has run.
        /// </summary>
        public static adlook instance;
        public Transform fiepanel;
        public Button back;
        public Button oK;
        public Transform imagepanel;
        public GameObject panelAdlOaing;
        public GameObject[] gunlist;

        private float time;
        private int timer;
        private float loadtime;
        public float quantime;
        public Transform panel;
        /// <summary>
        /// Countdown from 60 that timeCount shows while isopenTime is true. Reaching zero hides the
        /// text and turns the collider back on.
        /// </summary>
        private float times = 60f;
        public Button asokbutton;
        public Image gunicon;
        public Transform tip;
        public Text timeCount;
        private bool isopenTime = false;
        public bool islevel;
        public GameObject[] allPlayers;
        public GameObject[] alltexiao;
        public Transform parent;
        /// <summary>
        /// A single timer shared by all three effects. When more than one is active, it advances
        /// once per active effect each frame.
        /// </summary>
        private float texiaotime;
        void Start()
        {
		  instance = this;
        }
        void backEvent() {
            fiepanel.gameObject.SetActive(false);
            imagepanel.gameObject.SetActive(false);
        }
        public void okEvent() {
            fiepanel.gameObject.SetActive(false);
            imagepanel.gameObject.SetActive(false);
            if (!TapDaqManager.inst.CanWatchVideoForFreeCredits())
            {
                panelAdlOaing.SetActive(true);
                // OffTimer hides the panel and turns the collider back on after five seconds.
                StartCoroutine(OffTimer());
            }
            else
            {
                TapDaqManager.inst.PrepareToShowRewardedVideo();
            }
            this.gameObject.GetComponent<BoxCollider>().enabled = false;
        }
        /// <summary>
        /// Reads the current character's stored skillLevel and passes it on plus one. For example,
        /// a stored 9 gives 10, which levelPro treats as a speed level.
        /// </summary>
        public void adl() {
            int i = DataManager.player.characterId;
            playerAttribute player = new playerAttribute();
            DataManager.player.plays_level.TryGetValue(i, out player);
            int level = player.skillLevel;
            level++;
            levelPro(level, i);
            Debug.Log("在这里执行一次");
        }
        
        IEnumerator OffTimer()
        {
            yield return new WaitForSeconds(5f);
            panelAdlOaing.SetActive(false);
            this.gameObject.GetComponent<BoxCollider>().enabled = true;
        }
        void Update() 
        {
            
			// loadtime and quantime keep growing every frame, also while waitime is running, which
			// adds to loadtime a second time.
			loadtime += Time.deltaTime;
            quantime += Time.deltaTime;
            if (isopenTime)
            {
                times -= Time.deltaTime;
                // Floor shows whole seconds, so 59.4 reads as 59.
                timeCount.text = Mathf.Floor(times).ToString();
                if (times <= 0f)
                {
                    timeCount.gameObject.SetActive(false);
                    this.gameObject.GetComponent<BoxCollider>().enabled = true;
                    isopenTime = false;
                }
            }
            // Each active effect in alltexiao is switched off once texiaotime reaches two seconds.
            if (alltexiao[0].activeSelf)
            {
                texiaotime += Time.deltaTime;
                if (texiaotime >= 2f)
                {
                    alltexiao[0].SetActive(false);
                    texiaotime = 0;
                }
            }
            if (alltexiao[1].activeSelf)
            {
                texiaotime += Time.deltaTime;
                if (texiaotime >= 2f)
                {
                    alltexiao[1].SetActive(false);
                    texiaotime = 0;
                }
            }
            if (alltexiao[2].activeSelf)
            {
                texiaotime += Time.deltaTime;
                if (texiaotime >= 2f)
                {
                    alltexiao[2].SetActive(false);
                    texiaotime = 0;
                }
            }
        }
       
        /// <summary>
        /// Random.Range with int bounds excludes the upper bound, so every gunlist index can be
        /// picked. The clone appears at an offset of (4.5, 1.8, -2) from this object, under parent.
        /// </summary>
        public void creatGun() {
            int a = Random.Range(0, gunlist.Length);
            GameObject gun = Instantiate(gunlist[a], this.transform.position + new Vector3(4.5f, 1.8f, -2f), gunlist[a].transform.rotation);
            gun.gameObject.transform.SetParent(parent);
            asokbutton.gameObject.SetActive(false);
            gunicon.gameObject.SetActive(false);
            panel.gameObject.SetActive(false);
            timer++;
            this.gameObject.GetComponent<BoxCollider>().enabled = true;
        }
        void OnMouseDown()
        {
           
		}
        void tipoff() {
            tip.gameObject.SetActive(false);
        }
        IEnumerator waitime() {
            // Ends once loadtime reaches 180, which counts time from Update as well as from this
            // loop.
            while (loadtime <180f)
            {
                loadtime += Time.deltaTime;
                yield return null;
            }
        }
        /// <summary>
        /// Builds a new record from the given values, replaces the entry for id i, and passes the
        /// record to the Playerlevel on player.
        /// </summary>
        void level(int i,float speed,int attack, int hp, int level, GameObject player)
        {
            playerAttribute play = new playerAttribute();
            play.speed = speed;
            play.attack = attack;
            play.hp = hp;
            play.skillLevel = level;
            DataManager.player.plays_level[i] = play;
            player.GetComponent<Playerlevel>().addpanel(play);
        }
        /// <summary>
        /// A last digit of 0 adds 1 speed, capped at 7. Even digits 2 to 8 add 1 attack, and odd
        /// digits add 2 hp; for example, level 14 adds attack and 20 adds speed. Both arrays are
        /// indexed with i-1, so character ids start at 1.
        /// </summary>
        void levelPro(int levels,int i) {
            if (levels%10==0)
            {
                playerAttribute play = new playerAttribute();
                DataManager.player.plays_level.TryGetValue(i,out play);
                play.skillLevel = levels;
                play.speed += 1;
                if (play.speed >= 7f)
                {
                    play.speed = 7;
                }
                level(i, play.speed, play.attack, play.hp, play.skillLevel,allPlayers[i-1]);
            }
            else if (levels % 10 == 2 || levels % 10 == 4 || levels % 10 == 6 || levels % 10 == 8)
            {
                playerAttribute play = new playerAttribute();
                DataManager.player.plays_level.TryGetValue(i, out play);
                play.skillLevel = levels;
                play.attack += 1;
                level(i, play.speed, play.attack, play.hp, play.skillLevel,allPlayers[i-1]);
            }
            else if (levels % 10 == 1 || levels % 10 == 3 || levels % 10 ==5 || levels % 10 ==7 || levels % 10 == 9)
            {
                playerAttribute play = new playerAttribute();
                DataManager.player.plays_level.TryGetValue(i, out play);
                play.skillLevel = levels;
                play.hp += 2;
                level(i, play.speed, play.attack, play.hp, play.skillLevel,allPlayers[i-1]);
            }
            alltexiao[i - 1].gameObject.SetActive(true);
        }
    }
}
