/*
 * Drives the menus, death screen, revive and room-to-room progress around DataManager.player.
 * Update mirrors the diamond count into three labels and, while isplaying is set, calls Init every
 * frame. For a dead player, Init shows the over panel and pays out and saves once. When isover is
 * set, it clears the room's tagged objects, returns enemies to the sceneceManager pool and
 * advances the small-scene level. The start and return buttons launch sllder, which resets the
 * run, or slldesr, which resumes it. getPlayer must run first.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

namespace CompleteProject
{
    public class GameOverManager : MonoBehaviour
    {
        /// <summary>
        /// Copied from skillLevel when a run starts or resumes, and added back to skillLevel by
        /// setProject.
        /// </summary>
        public int level = 1;
        public Text tips;
        public Text maintip;
        public Text ltips;
        public Text lmaintip;
        public Text lltips;
        public GameObject overPanel;
        public GameObject ensy;
        public GameObject movepanel;
        public GameObject shootpanel;
        public Text gold;
        public Text zuanshi;
        public Text mainzhuanshi;
        public Slider goldslider;
        public Slider zuanshislider;
        private Animator anim;
        int zhuashi;
        PlayerHealth playerHealth;
        bool isdie;
        /// <summary>
        /// Makes Init's payout and save run once, while the over panel is re-shown every frame the
        /// player is dead. The revive paths also set it.
        /// </summary>
        private bool isoverPanel;
        private sceneceManager scences;
        /// <summary>
        /// Nothing in this class sets this true. Init reads it as a cleared room and resets it when
        /// done.
        /// </summary>
        public bool isover;
        public Transform point1;
        public GameObject[] wall;
        public bool isplaying;
        public Image tipimage;
        public int bigscences = 1;
        /// <summary>
        /// screening and mainScreening are the small and big scene levels shown in the tips.
        /// </summary>
        public int screening = 1;
        public int mainScreening = 1;
        public int zhunshiCount;
        public Transform mainPanel;
        public Button newstart;
        public Button returnStart;
        public Button start;
        public Button overbutton;
        public Button restarBtn;
        public Button adbutttton;
        public GameObject panelAdlOaing;
        public Transform overP;
        public Transform overPanels;
        public Button overpanelbtn;
        public Transform adpanel;
        public Text gols;
        public Text namess;
        public Text count;
        public Button adbtn;
        public Text enemyCount;
        public Text restartip;
        public Text zscount;
        public GameObject player;
        public Transform slanderPanel;
        public Slider vs;
        public Text sliderTip;
        public GameObject fire;
        public Text playerID;
        public Text playername;
        public Text zhuanshicount;
        public Text zhuashis;
        public Text zhuans;
        public Transform panelUpdate;
        public Text dateV;
        public Button btn;
        public bool isadover;
        private bool islook;
        /// <summary>
        /// Counts OffTimer's wait; it is reset to 0 at the end, so the next wait starts fresh.
        /// </summary>
        private float timer;
        private float tim;
        /// <summary>
        /// Starts a fresh run: scene levels go back to 1, gold turns into diamonds at half rate,
        /// and guns, buffs and stats are reset. StartCoroutine runs everything before the yield at
        /// once, so it all happens within the click.
        /// </summary>
        IEnumerator sllder(Slider VS)
        {
            level = DataManager.player.skillLevel;
            fire.GetComponent<BoxCollider>().enabled = true;
            DataManager.player.smallSceneLevel = 1;
            DataManager.player.bigSceneLevel = 1;
            if (DataManager.player.gold != 0)
            {
                // Integer division drops the odd unit: 7 gold gives 3 diamonds.
                DataManager.player.diamond = DataManager.player.diamond + DataManager.player.gold / 2;

                DataManager.player.gold = 0;

            }
            int a = DataManager.player.diamond;
            DataManager.player.gunsId.Clear();
            DataManager.player.hp = 100;
            DataManager.player.attack = 10;
            DataManager.player.speed = 5;
            DataManager.player.buffers.Clear();
            // A null id or name shows as an empty label.
            playerID.text = PlayfabManager.playerId == null ? "" : PlayfabManager.playerId;
            playername.text = DataManager.rankData.name == null ? "" : DataManager.rankData.name;
            mainzhuanshi.text = a.ToString();
            screening = 1;
            yield return null;
        }
        /// <summary>
        /// Resumes a run: the saved small and big levels are kept, attack and speed are reset, and
        /// gold converts as in sllder. Guns, hp and buffs are left as they are.
        /// </summary>
        IEnumerator slldesr(Slider VS)
        {
            level = DataManager.player.skillLevel;
            screening = DataManager.player.smallSceneLevel;
            mainScreening = DataManager.player.bigSceneLevel;
            DataManager.player.attack = 10;
            DataManager.player.speed = 5f;
            fire.GetComponent<BoxCollider>().enabled = true;
            if (DataManager.player.gold != 0)
            {
                DataManager.player.diamond = DataManager.player.diamond + DataManager.player.gold / 2;
                DataManager.player.gold = 0;
            }
            int a = DataManager.player.diamond;
            mainzhuanshi.text = a.ToString();
            playerID.text = PlayfabManager.playerId == null ? "" : PlayfabManager.playerId;
            playername.text = DataManager.rankData.name == null ? "" : DataManager.rankData.name;
            yield return null;
        }
        // Use this for initialization
        void Awake()
        {
            // newstart and start share startbutton.
            newstart.onClick.AddListener(startbutton);
            returnStart.onClick.AddListener(retursBtn);
            start.onClick.AddListener(startbutton);
            adbtn.onClick.AddListener(btnEvent);

        }
        /// <summary>
        /// Revives the player at full health after the ad. Setting isoverPanel keeps Init from
        /// paying out again.
        /// </summary>
        void btnEvent()
        {
            adpanel.gameObject.SetActive(false);
            adbtn.gameObject.SetActive(false);
            playerHealth.currentHealth = 100;
            playerHealth.healthSlider.value = 100;
            player.GetComponent<Animator>().Play("idle");
            player.GetComponent<PlayerMovement>().enabled = true;
            overPanel.gameObject.SetActive(false);
            movepanel.gameObject.SetActive(true);
            shootpanel.gameObject.SetActive(true);
            isoverPanel = true;
        }
        void adbuttonEvent()
        {
            adpanel.gameObject.SetActive(true);
            adbtn.gameObject.SetActive(true);
            namess.text = "复活X";
            count.text = "1";
        }
        /// <summary>
        /// Waits up to 15 seconds of frame time for a rewarded video to become available, then
        /// hides the loading panel and prepares the video if one is ready.
        /// </summary>
        IEnumerator OffTimer()
        {
            while (timer < 15f && !TapDaqManager.inst.CanWatchVideoForFreeCredits())
            {
                timer += Time.deltaTime;
                yield return null;
            }
            panelAdlOaing.SetActive(false);
            if (TapDaqManager.inst.CanWatchVideoForFreeCredits())
                TapDaqManager.inst.PrepareToShowRewardedVideoCapped();
            timer = 0;
        }
        /// <summary>
        /// Continues a saved run through slldesr. slldesr's slanderPanel hide and fire collider
        /// switch-on happen here only once player data has arrived.
        /// </summary>
        void retursBtn()
        {
            mainPanel.gameObject.SetActive(false);
            // Gold left from a run that ended in death was paid out then; only the rest converts.
            if (DataManager.player.gameover)
            {
                DataManager.player.gold = 0;
            }
            DataManager.player.gameover = false;
            if (PlayfabManager.haveReceivedPlayerData)
            {
                slanderPanel.gameObject.SetActive(false);
                fire.GetComponent<BoxCollider>().enabled = true;
            }
            vs.value = 0;
            StartCoroutine(this.slldesr(vs));
        }
        /// <summary>
        /// Starts over through sllder, which switches on fire's collider itself.
        /// </summary>
        void startbutton()
        {
            if (DataManager.player.gameover)
            {
                DataManager.player.gold = 0;
            }
            DataManager.player.gameover = false;
            mainPanel.gameObject.SetActive(false);
            if (PlayfabManager.haveReceivedPlayerData)
            {
                slanderPanel.gameObject.SetActive(false);
            }
            vs.value = 0;
            StartCoroutine(this.sllder(vs));
        }
        // Use this for initialization
        void Start()
        {
            anim = GetComponent<Animator>();
            // Init uses this manager for the enemy pool, the AS refill and the room restart.
            scences = GameObject.Find("gameRoot/scenceMannager").GetComponent<sceneceManager>();
            overbutton.onClick.AddListener(overButtonEvent);
            restarBtn.onClick.AddListener(restarEvent);
            adbutttton.onClick.AddListener(adbuttonEvent);
            overpanelbtn.onClick.AddListener(waiterAni);
            btn.onClick.AddListener(offUpdate);
        }
        /// <summary>
        /// Update shows the panel again on the next frame while PlayfabManager.forceUpdate holds.
        /// </summary>
        void offUpdate()
        {
            panelUpdate.gameObject.SetActive(false);
        }
        /// <summary>
        /// Must run before Init, btnEvent, restarEvent or waiterAni, which use player and
        /// playerHealth without a null check.
        /// </summary>
        public void getPlayer()
        {
            player = GameObject.Find("Player");
            playerHealth = GameObject.FindGameObjectWithTag("Player").GetComponent<PlayerHealth>();
        }
        // Update is called once per frame
        void Update()
        {
            // Three labels show the same diamond count, refreshed every frame.
            zhuanshicount.text = DataManager.player.diamond.ToString();
            zhuashis.text = DataManager.player.diamond.ToString();
            zhuans.text = DataManager.player.diamond.ToString();
            if (isplaying)
            {
                Init();

            }
            if (PlayfabManager.forceUpdate)
            {
                panelUpdate.gameObject.SetActive(true);
                dateV.text = PlayfabManager.titleData.minVersionAllowed;
            }
        }

        /// <summary>
        /// Death is checked first, so a dead player never advances the room, even when isover is
        /// set.
        /// </summary>
        void Init()
        {
            if ((playerHealth.currentHealth <= 0))
            {

                movepanel.gameObject.SetActive(false);
                shootpanel.gameObject.SetActive(false);
                overPanel.gameObject.SetActive(true);
                // Payout, the gameover flag and the save happen once per isoverPanel.
                if (!isoverPanel)
                {
                    setProject(DataManager.player.gold, level);
                    zscount.text = DataManager.player.diamond.ToString();
                    isoverPanel = true;
                    DataManager.player.gameover = true;
                    DataManager.Instance.TrySaving();
                    isadover = true;
                }
            }
            else if (isover && playerHealth.currentHealth > 0)
            {
                player.transform.position = point1.position;
                // FindGameObjectsWithTag returns only active objects, so enemies already pooled
                // (and inactive) aren't found or added twice.
                GameObject[] zoulang = GameObject.FindGameObjectsWithTag("zoulang");
                GameObject[] floors = GameObject.FindGameObjectsWithTag("floor");
                GameObject[] fra = GameObject.FindGameObjectsWithTag("fra");
                GameObject[] buff = GameObject.FindGameObjectsWithTag("buff");
                GameObject[] gold = GameObject.FindGameObjectsWithTag("gold");
                GameObject[] enemys = GameObject.FindGameObjectsWithTag("enemy");
                GameObject[] weapon = GameObject.FindGameObjectsWithTag("weapon");
                GameObject[] baoxiang = GameObject.FindGameObjectsWithTag("box");
                if (baoxiang.Length != 0)
                {
                    for (int i = 0; i < baoxiang.Length; i++)
                    {
                        Destroy(baoxiang[i]);
                    }
                }
                if (zoulang.Length != 0)
                {
                    for (int i = 0; i < zoulang.Length; i++)
                    {
                        Destroy(zoulang[i]);
                    }
                }
                if (floors.Length != 0)
                {
                    for (int i = 0; i < floors.Length; i++)
                    {
                        Destroy(floors[i]);
                    }
                }
                // Walls are made solid and visible again for the next room.
                for (int i = 0; i < wall.Length; i++)
                {
                    wall[i].GetComponent<BoxCollider>().isTrigger = false;
                    wall[i].gameObject.SetActive(true);
                }
                // fra objects are hidden rather than destroyed.
                if (fra.Length != 0)
                {
                    for (int i = 0; i < fra.Length; i++)
                    {
                        fra[i].gameObject.SetActive(false);
                    }
                }
                if (buff.Length != 0)
                {
                    for (int i = 0; i < buff.Length; i++)
                    {
                        Destroy(buff[i]);
                    }
                }
                if (gold.Length != 0)
                {
                    for (int i = 0; i < gold.Length; i++)
                    {
                        Destroy(gold[i]);
                    }
                }
                // AS is rebuilt as a fresh copy of allAcs's entries.
                scences.AS.Clear();
                for (int i = 0; i < scences.allAcs.Count; i++)
                {
                    scences.AS.Add(scences.allAcs[i]);
                }
                // Enemies go back into scences.allenemys, the pool EnemyManager.InIts draws from,
                // inactive and with their agents off.
                if (enemys.Length != 0)
                {
                    for (int i = 0; i < enemys.Length; i++)
                    {
                        enemys[i].gameObject.SetActive(false);
                        enemys[i].GetComponent<UnityEngine.AI.NavMeshAgent>().enabled = false;
                        scences.allenemys.Add(enemys[i].gameObject);
                    }
                }
                if (weapon.Length != 0)
                {
                    for (int i = 0; i < weapon.Length; i++)
                    {
                        Destroy(weapon[i]);
                    }
                }
                // Globe.hx is emptied and Globe.id is set back to 1 for the new room.
                Globe.hx.Clear();
                Globe.id = 1;
                tipimage.gameObject.SetActive(true);
                StartCoroutine(Stoptip());
                scences.Init();
                scences.timer = 0;
                // screening rises by one per cleared room and is saved, so room 2 becomes 3.
                // Resetting isover last makes this branch run once per signal.
                screening += 1;
                DataManager.player.smallSceneLevel = screening;
                maintip.text = mainScreening.ToString();
                lmaintip.text = mainScreening.ToString();
                lltips.text = screening.ToString();
                ltips.text = screening.ToString();
                isover = false;
            }

        }
        /// <summary>
        /// Costs 200 diamonds. With 199 or fewer nothing is restored, and a tip text is shown
        /// instead.
        /// </summary>
        void restarEvent()
        {

            if (DataManager.player.diamond >= 200)
            {
                DataManager.player.diamond -= 200;
                playerHealth.currentHealth = 100;
                playerHealth.healthSlider.value = 100;
                player.GetComponent<Animator>().Play("idle");
                player.GetComponent<PlayerMovement>().enabled = true;
                overPanel.gameObject.SetActive(false);
                movepanel.gameObject.SetActive(true);
                shootpanel.gameObject.SetActive(true);
                isoverPanel = true;
            }
            else
            {
                restartip.gameObject.SetActive(true);
                restartip.text = "钻石数目不够";
            }
        }
        /// <summary>
        /// Previews the death payout: the gold, and half of it rounded down as diamonds, matching
        /// setProject's goldcount / 2.
        /// </summary>
        void overButtonEvent()
        {
            overP.gameObject.SetActive(false);
            overPanels.gameObject.SetActive(true);
            gold.text = DataManager.player.gold.ToString();
            tips.gameObject.SetActive(true);
            int a = DataManager.player.gold / 2;
            zuanshi.text = a.ToString();
        }

        /// <summary>
        /// Pays out at death. For example, goldcount 30 adds 15 to zhunshiCount, which is then
        /// added to diamond. skillLevel grows by level, the value copied from it at run start, so 3
        /// becomes 6.
        /// </summary>
        private void setProject(int goldcount, int level)
        {
            int a = goldcount / 2;
            zhunshiCount += a;
            DataManager.player.skillLevel += level;
            DataManager.player.diamond += zhunshiCount;
            // The score is big level × 5 + small level, so big 2 and small 3 give 13. Only a new
            // best records the run's guns, stores the score, sends it as maxPasses and clears
            // buffers.
            int a1 = DataManager.player.bigSceneLevel * 5 + DataManager.player.smallSceneLevel;
            if (a1 > DataManager.rankData.maxSceneLevel)
            {
                for (int index = 0; index < DataManager.player.gunsId.Count; index++)
                {
                    DataManager.rankData.guns.Add(DataManager.player.gunsId[index]);
                }
                DataManager.rankData.maxSceneLevel = a1;
                PlayfabManager.SendUserStatistics(new System.Collections.Generic.Dictionary<string, int>() { { "maxPasses", a1 } });
                
                DataManager.player.buffers.Clear();
            }
            // Guns and the current gun reset whether or not a record was set.
            DataManager.player.gunsId.Clear();
            DataManager.player.currentGunsId = 0;
        }
        /// <summary>
        /// WaitForSeconds counts scaled time, so while PauseManager holds timeScale at 0 the tip
        /// stays up.
        /// </summary>
        IEnumerator Stoptip()
        {
            yield return new WaitForSeconds(3);

            tipimage.gameObject.SetActive(false);
        }
        /// <summary>
        /// Restarts the level after 5 seconds; waiterAni restarts at once instead.
        /// </summary>
        IEnumerator waitTimer()
        {

            yield return new WaitForSeconds(5);
            playerHealth.RestartLevel();
        }
        void waiterAni()
        {
            overPanel.gameObject.SetActive(false);
         
            playerHealth.RestartLevel();
        }
        void Reduceblood(Slider blood, int maxcount, int mincount)
        {

        }
        void addBlood(Slider blood, int maxcount, int mincount)
        {

        }
    }
}
