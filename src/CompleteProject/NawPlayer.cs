/*
 * Runs a scripted walkthrough. Button clicks switch UI panels and cameras, and Update walks the
 * player object with its NavMeshAgent toward one of the point waypoints while a phase flag is set.
 * A click handler opens each phase by setting ismove, secondMove, threemove or isfiveshop. A
 * delayed Invoke (stop, stopscend, stopthree or stopmove) closes it by clearing the flag and
 * turning off the Animator's ismove bool. The order runs: NEW shows the level list, the level
 * button walks to point[0], openpanel shows the list whose buy button walks to point[1] and opens
 * the gun shop, and back walks to point[2]. fourBtnEvent ends the sequence and deactivates this
 * object.
 */
using UnityEngine;
using UnityEngine.AI;
using UnityEngine.UI;

namespace CompleteProject
{
    public class nawplayer : MonoBehaviour
    {
        public Button newplayerbtn; //NEW按钮
        public Transform firstTepUI; //1区域
        public GameObject player; //player标识
        public Transform panelLevel; //panel关卡列表
        public Button playerbtn; //panelbutton
        public GameObject player1;
        public GameObject player2;
        public Transform panellevels;
        public Camera playercamera; //相机
        public Camera firstcanera; //默认相机
        public Transform panelshoot;
        public Button buyBtn; //购买按钮

        /// <summary>
        /// Waypoints chosen by phase: Update reads point[0] for ismove, point[1] for secondMove,
        /// point[2] for threemove and point[3] for isfiveshop.
        /// </summary>
        public Transform[] point;  //玩家移动点
        public Transform scecndPanel;//弹出列表
        public Button gunbtn;//gun按钮
        public Transform gunnamepanel;//列表panel
        public Transform buybuttonpanel;//购买按钮panel
        public Transform gunshopPanel;//武器商店
        public Button bacbtn;//返回按钮

        public Transform movepanel;
        public Transform threeTepUI;//3UI页面
        public Transform fourUI; //4UI页面
        public Button fourbtn;//4按钮

        public Transform adpanel;//看广告panel
        public Transform image;//广告图页面

        public GameObject fire;
        public Button lookad;
        public Button okLook;

        public Transform panel;//panel遮罩

        public Transform fivepabnel;

        public Transform zhuanshiPanel;//钻石商店
        public Button dianjiBtn;//钻石Btn
        public Button dianjibackBtn; //钻石返回按钮
        public Button openShop;//钻石
        public Button openpanelBack;//钻石背景

        public Transform tipPanel;//panel
        private BulletsPool bull;
        public GameOverManager gamove;
        public Text tip;
        public Transform playerHeart;

        /// <summary>
        /// Phase flags read every frame by Update; while one is true the destination is reapplied
        /// and the walk animation is kept on.
        /// </summary>
        bool ismove = false;
        bool secondMove;
        bool threemove;
        bool samegun;
        bool isfiveshop;
        private UIManager uimannager;

        // Use this for initialization
        void Start()
        {
            newplayerbtn.onClick.AddListener(playerbtnEvent);
            bacbtn.onClick.AddListener(back);

            // Found by name at start, so an object named UI with a UIManager must exist, or the
            // GetComponent call fails on a null object.
            uimannager = GameObject.Find("UI").GetComponent<UIManager>();

            fourbtn.onClick.AddListener(fourBtnEvent);

            okLook.onClick.AddListener(look);
            lookad.onClick.AddListener(startad);

            // Found by scene path here and used later only by fourBtnEvent, which calls pubull on
            // it.
            bull = GameObject.Find("gameRoot/gunmanager").GetComponent<BulletsPool>();

        }

        //点击钻石图标
        void dianjiBtnEvent()
        {
            // Restarts the point[2] walk and schedules stopmove at 5 seconds; stopthree, queued by
            // Update, runs first at about 3 seconds and disables the agent.
            threemove = true;
            fourUI.gameObject.SetActive(true);
            Invoke("stopmove",5f);

        }

        void stopmove()
        {
            
            isfiveshop = false;
            // Turns off the walk animation, then shows tipPanel.
            player.GetComponent<Animator>().SetBool("ismove", false);
            tipPanel.gameObject.SetActive(true);
        }
        


        //钻石返回按钮
        void backzhuashishop()
        {
            tipPanel.gameObject.SetActive(false);
            fourUI.gameObject.SetActive(true);
            threemove = true;
            openShop.gameObject.SetActive(false);
            openpanelBack.gameObject.SetActive(false);
        }


        //第三UI
        void threeNext()
        {
            fourUI.gameObject.SetActive(true);
        }

        //钻石商店返回
        void zhuanshishopBack()
        {
            zhuanshiPanel.gameObject.SetActive(false);
            fourUI.gameObject.SetActive(true);
            threemove = true;
            dianjibackBtn.gameObject.SetActive(false);
        }
        
        //打开钻石商店面板
        void opzhuanshishop()
        {
            zhuanshiPanel.gameObject.SetActive(true);
            dianjibackBtn.gameObject.SetActive(true);
            // zhuanshishopBack is attached when the panel opens, not in Start.
            dianjibackBtn.onClick.AddListener(zhuanshishopBack);
            openpanelBack.gameObject.SetActive(false);
            tipPanel.gameObject.SetActive(false);
            openShop.gameObject.SetActive(false);
        }

        //看广告
        void look()
        {
            // Calls okEvent on the fire object's adlook component, turns the fire collider back
            // on, then runs the same teardown as the fourth button.
            fire.GetComponent<adlook>().okEvent();
            fire.GetComponent<BoxCollider>().enabled = true;
            fourBtnEvent();
        }


        //第四按钮点击
        void fourBtnEvent()
        {
            adpanel.gameObject.SetActive(false);
            image.gameObject.SetActive(false);
            panelshoot.gameObject.SetActive(true);
            gamove.getPlayer();
            panel.gameObject.SetActive(true);
            bull.pubull();
            playerHeart.gameObject.SetActive(true);

            firstcanera.gameObject.SetActive(true);
            // This local array hides the player field; every object tagged Player gets its capsule
            // collider back and its health set to 90.
            GameObject[] player = GameObject.FindGameObjectsWithTag("Player");
            for (int i = 0; i < player.Length; i++)
            {
                player[i].GetComponent<CapsuleCollider>().enabled = true;
                player[i].GetComponent<PlayerHealth>().currentHealth = 90;
                // isplay is cleared inside the loop, so it changes only if at least one
                // Player-tagged object is found.
                uimannager.isplay = false;
            }

            gameObject.SetActive(false);
        }



        //返回武器商店
        void back()
        {
            // Closes the gun shop and starts the point[2] walk; this turns back on the fire
            // collider that playerbtnEvent turned off.
            gunshopPanel.gameObject.SetActive(false);
            fire.GetComponent<BoxCollider>().enabled = true;
            fourUI.gameObject.SetActive(true);
            threemove = true;
            bacbtn.gameObject.SetActive(false);
        }



        //playbutton点击设置
        void playerbtnEvent()
        {
            // Switches from the default camera to playercamera and shows both level panels.
            tip.gameObject.SetActive(false);
            firstTepUI.gameObject.SetActive(false);//第一页UI消失
            firstcanera.gameObject.SetActive(false);
            playercamera.gameObject.SetActive(true);
            panelLevel.gameObject.SetActive(true);
            panellevels.gameObject.SetActive(true);
            // playbtn is attached only when this screen opens.
            playerbtn.onClick.AddListener(playbtn);//点击关卡
            // The fire collider stays off until back or look turns it on again.
            fire.GetComponent<BoxCollider>().enabled = false;

        }

        /// <summary>
        /// Hides the level list and both player1 and player2, returns to the default camera, and
        /// enables the agent before setting ismove, because SetDestination in Update needs an
        /// enabled agent.
        /// </summary>
        void playbtn()
        {
            player1.gameObject.SetActive(false);
            player2.gameObject.SetActive(false);
            panelLevel.gameObject.SetActive(false);
            panellevels.gameObject.SetActive(false);
            firstcanera.gameObject.SetActive(true);
            playercamera.gameObject.SetActive(false);
            player.GetComponent<NavMeshAgent>().enabled = true;
            buyBtn.onClick.AddListener(buybtnEvent);
            ismove = true;
        }


        /// <summary>
        /// Starts the point[1] walk. Update queues no stop for secondMove, so the stopscend Invoke
        /// 3 seconds later is what clears it and opens the gun shop.
        /// </summary>
        void buybtnEvent()
        {
            scecndPanel.gameObject.SetActive(false);
            threeTepUI.gameObject.SetActive(true);
            secondMove = true;
            buyBtn.gameObject.SetActive(false);
            Invoke("stopscend", 3f);
        }

        // Update is called once per frame
        void Update()
        {

            if (ismove)
            {
                player.GetComponent<Animator>().SetBool("ismove", true);
                // The same destination is reissued every frame while the flag holds.
                player.GetComponent<NavMeshAgent>().SetDestination(point[0].position);
                // Runs every frame while ismove is set; stop and openpanel are queued once, and
                // stop clears the flag.
                if (!IsInvoking("openpanel"))
                {
                    Invoke("stop", 3f);
                    Invoke("openpanel", 3f);
                }
            }

            if (secondMove)
            {
                player.GetComponent<Animator>().SetBool("ismove", true);
                player.GetComponent<NavMeshAgent>().SetDestination(point[1].position);
            }

            if (threemove)
            {
                player.GetComponent<Animator>().SetBool("ismove", true);
                player.GetComponent<NavMeshAgent>().SetDestination(point[2].position);
                // Queued once the same way; stopthree also disables the agent, so later phases must
                // re-enable it before setting a destination.
                if (!IsInvoking("stopthree"))
                {
                    Invoke("stopthree", 3f);
                }
            }

            if (isfiveshop)
            {
                player.GetComponent<Animator>().SetBool("ismove", true);
                // Fourth walk, held while isfiveshop is true; stopmove clears it.
                player.GetComponent<NavMeshAgent>().SetDestination(point[3].position);
            }

        }

        /// <summary>
        /// Clears ismove so Update stops reissuing point[0]; the agent is left enabled for the
        /// later walks.
        /// </summary>
        void stop()
        {
            player.GetComponent<Animator>().SetBool("ismove", false);
            ismove = false;
        }

        //scendMove
        void stopscend()
        {
            // Ends the point[1] walk, hides threeTepUI, and opens the gun shop with its back
            // button.
            player.GetComponent<Animator>().SetBool("ismove", false);
            secondMove = false;
            threeTepUI.gameObject.SetActive(false);
            bacbtn.gameObject.SetActive(true);
            gunshopPanel.gameObject.SetActive(true);//打开武器商店
        }

        //thrreMove
        void stopthree()
        {
            player.GetComponent<Animator>().SetBool("ismove", false);
            // Disabling the agent halts it where it stands.
            player.GetComponent<NavMeshAgent>().enabled = false;
            threemove = false;
        }

        //开始看广告
        void startad()
        {
            // Shows the ad panel with fourbtn and okLook, and hides fourUI.
            adpanel.gameObject.SetActive(true);
            fourbtn.gameObject.SetActive(true);
            okLook.gameObject.SetActive(true);
            image.gameObject.SetActive(true);
            fourUI.gameObject.SetActive(false);
        }

        //打开武器面板
        void openpanel()
        {
            // Runs 3 seconds after the first walk starts, shows scecndPanel, and attaches
            // gunpanelbtn to the gun button.
            scecndPanel.gameObject.SetActive(true);
            gunbtn.onClick.AddListener(gunpanelbtn);

        }

        //点击武器按钮
        void gunpanelbtn()
        {
            // Shows the gun name list in place of the buy button panel.
            gunnamepanel.gameObject.SetActive(true);
            buybuttonpanel.gameObject.SetActive(false);
        }




    }


}
