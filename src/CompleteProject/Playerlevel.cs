/*
 * Handles clicking one of the characters on a selection screen. The clicked object's layer decides
 * which viewpoint the selection camera moves to and which character id and stored stats are
 * written into DataManager.player, and the stats panel is filled from those stats. Layers 22 and
 * 23 also show a lock that Shoplock lifts for 1000 diamonds, taken from the shared
 * DataManager.player.diamond balance. Start must run first to cache the UIManager and the tip
 * text. The uimanager.isplay flag lets one selection run at a time.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using Random = UnityEngine.Random;
namespace CompleteProject
{
    public class Playerlevel : MonoBehaviour
    {
        public Transform playerPanel;
        public Transform p1,p2,p3;
        public Camera maincamera,camera;
        List<int> alllevel = new List<int>() { 1, 2, 3, 4, 5, 6, 7, 8, 9, 10 };
        List<int> upzhuanshi = new List<int>() { 0, 500, 1000, 1500, 2000, 2500, 3000, 3500, 4000,5000};
        List<string> Des1 = new List<string>{"残留火焰", "翻滚的无敌时间增加0.2s", "伤害+1", "技能CD减去1s", "伤害+1", "强化残留火焰" };
        List<string> des2 = new List<string> { "冰封路径", "翻滚的无敌时间增加0.2s", "生命最大值+20", "技能CD-1s", "生命+20", "强化冰封路径" };
        List<string> des3 = new List<string> { "迅捷加速", "翻滚的无敌时间增加0.2s", "移动速度+0.5", "技能CD-1s", "移动速度+0.5", "强化迅捷加速" };
        public Text name, bloom, atttack, Panelattack, panelmove, move, zhuanshi, level, upgrade, skillname, skillDec,playerName;
        public Image upImage, skillt, heal;
        public Button upbtn;
        public Text levelDes;
        public Text buttontip;//提示文本
        public GameObject locks;//锁
        public Button stoplock;
        private int setleve;
        /// <summary>
        /// Reads and writes go straight through to DataManager.player.diamond, so deducting here
        /// changes the shared balance.
        /// </summary>
        private int setZhushi { get { return DataManager.player.diamond; } set { DataManager.player.diamond = value; } }
        public GameObject panelMain, healthUI;
        public PlasyerType playerType;
        public GameObject player1, Player2;
        public bool islook = true;
        /// <summary>
        /// Purchase flags for the layer-22 and layer-23 characters; they start false and only
        /// Shoplock sets them.
        /// </summary>
        private bool buykuiye, buyhhe;
        public bool isplay = true;

        PlayerHealth playerhealth;
        GameOverManager gameOver;     
        PlayerShooting playershoot;
        UIManager uimanager;
        PlayerMovement movespeed;
        public adlook adloo;
        bool islevel = true;
        Text tips;
        public Text hpcount, speedcount;
        public Slider moveslider;
        public Slider attackSlider;
        public Text attack;
        public bool isdianji;
        public Sprite [] playerSprite;
        // Start is called before the first frame update
        void Start()
        {
            playerhealth = GetComponent<PlayerHealth>();
            gameOver = GameObject.Find("UI/HUDCanvas").GetComponent<GameOverManager>();
            playershoot = GetComponentInChildren<PlayerShooting>();
            movespeed = GetComponent<PlayerMovement>();
            uimanager = GameObject.Find("UI").GetComponent<UIManager>();
            // Requires a child at Canvas/tip (1) with a Text component, because OnMouseDown uses
            // it before anything else.
            tips = transform.Find("Canvas/tip (1)").GetComponent<Text>();

        }
        // Update is called once per frame
        void Update()
        {

        }

        void Uplevel()
        {
            // Hands the upgrade to adlook, then sets its islevel flag.
            adloo.adl();
            adloo.islevel = true;
        }

        private void OnMouseDown()
        {
            tips.gameObject.SetActive(false);
            // Acts as a one-shot gate: the flag is cleared at the end of this block, so later
            // clicks do nothing until other code sets it back to true.
            if (uimanager.isplay)
            {
                // Each layer picks one viewpoint and one character type; removing listeners first
                // keeps repeated selections from stacking several Uplevel calls on the button.
                if (this.gameObject.layer == 23)
                {                
                    camera.transform.position = p3.position;
                    camera.transform.rotation = p3.rotation;
                    item(PlasyerType.integrity);
                    upbtn.onClick.RemoveAllListeners();
                    upbtn.onClick.AddListener(Uplevel);
                }

                if (this.gameObject.layer == 22)
                {
                    camera.transform.position = p2.position;
                    camera.transform.rotation = p2.rotation;
                    item(PlasyerType.fire);
                    upbtn.onClick.RemoveAllListeners();
                    upbtn.onClick.AddListener(Uplevel);
                }

                if (this.gameObject.layer == 24)
                {
                    camera.transform.position = p1.position;
                    camera.transform.rotation = p1.rotation;
                    item(PlasyerType.move);
                    upbtn.onClick.RemoveAllListeners();
                    upbtn.onClick.AddListener(Uplevel);
                }

                panelMain.SetActive(false);
                healthUI.SetActive(true);
                // Layers 22 and 23 show the lock and route the unlock button to Shoplock, while
                // layer 24 never gets a lock here; the two checks below hide it again if that
                // character was already bought.
                if (this.gameObject.layer == 23 || this.gameObject.layer == 22)
                {
                    locks.gameObject.SetActive(true);
                    stoplock.gameObject.SetActive(true);
                    stoplock.onClick.RemoveAllListeners();
                    stoplock.onClick.AddListener(Shoplock);
                }
                if (this.gameObject.layer == 23 && buykuiye)
                {
                    locks.gameObject.SetActive(false);
                    stoplock.gameObject.SetActive(false);
                }
                if (buyhhe && this.gameObject.layer == 22)
                {
                    locks.gameObject.SetActive(false);
                    stoplock.gameObject.SetActive(false);
                }
                // Hides both scene characters and swaps from the main camera to the selection
                // camera, which was moved to the chosen viewpoint above.
                player1.gameObject.SetActive(false);
                Player2.gameObject.SetActive(false);
                playerPanel.gameObject.SetActive(true);
                maincamera.gameObject.SetActive(false);
                camera.gameObject.SetActive(true);
                zhuanshi.text=DataManager.player.diamond.ToString();
                uimanager.isplay = false;
            }
           
           
           

        }

        private void OnMouseEnter()
        {
            // The hover label appears only after PlayfabManager reports that player data has
            // arrived and while islook is true.
            if (PlayfabManager.haveReceivedPlayerData && islook)
            {
                playerName.gameObject.SetActive(true);
            }       
        }
        private void OnMouseExit()
        {
            playerName.gameObject.SetActive(false);
        }

        void Shoplock()
        {
            
            // The purchase costs 1000 diamonds, so a balance of exactly 1000 succeeds and leaves
            // 0. Too few diamonds, an already-owned character or any other layer falls through to
            // the tip below.
            if (this.gameObject.layer == 22 && setZhushi >= 1000 && !buyhhe)
            {
                setZhushi -= 1000;
                // PlayerPrefs stores the reduced balance under zhuanshiCount so that it persists
                // between sessions.
                PlayerPrefs.SetInt("zhuanshiCount", setZhushi);
                zhuanshi.text = setZhushi.ToString();
                locks.gameObject.SetActive(false);
                stoplock.gameObject.SetActive(false);
                buyhhe = true;
            }
            else if (this.gameObject.layer == 23 &&setZhushi >= 1000 && !buykuiye)
            {
                setZhushi -= 1000;
                PlayerPrefs.SetInt("zhuanshiCount", setZhushi);
                zhuanshi.text = setZhushi.ToString();
                locks.gameObject.SetActive(false);
                stoplock.gameObject.SetActive(false);
                buykuiye = true;
            }
            else
            {
                buttontip.gameObject.SetActive(true);              
                // Invoke finds the method by its name string, so renaming wait stops the tip from
                // hiding after two seconds.
                Invoke("wait", 2);
            }
        }

        void wait()
        {
            buttontip.gameObject.SetActive(false);
        }

        public void item(PlasyerType type)
        {

           
            // Each case sets the portrait and the name, stores a characterId (move 1, fire 2,
            // integrity 3) and looks that id up in plays_level before filling the panel.
            switch (type)
            {
                case PlasyerType.fire:
                    name.text = "火爆孩儿";
                    heal.sprite = playerSprite[1];

                    DataManager.player.characterId = 2;
                    playerAttribute fireattribute = new playerAttribute();
                    // The out argument replaces the freshly created object, so the panel shows
                    // whatever plays_level holds for this id, or the default value when the id is
                    // absent.
                    DataManager.player.plays_level.TryGetValue(DataManager.player.characterId, out fireattribute);
                    addpanel(fireattribute);
                    break;
                case PlasyerType.move:
                    heal.sprite = playerSprite[0];
                    name.text = "牧歌少女";

                    DataManager.player.characterId = 1;
                    playerAttribute movetattribute = new playerAttribute();
                    DataManager.player.plays_level.TryGetValue(DataManager.player.characterId, out movetattribute);
                    addpanel(movetattribute);
                    break;
                case PlasyerType.integrity:
                    heal.sprite = playerSprite[2];
                    name.text = "行游僧";

                    DataManager.player.characterId = 3;
                    playerAttribute integrityattribute = new playerAttribute();
                    DataManager.player.plays_level.TryGetValue(DataManager.player.characterId, out integrityattribute);
                    addpanel(integrityattribute);
                    break;
                default:
                    break;
            }
        }

        public void addpanel(playerAttribute pa)
        {
            bloom.text = pa.hp.ToString();
            atttack.text = pa.attack.ToString();
            move.text = pa.speed.ToString();
            level.text = pa.skillLevel.ToString();

           
            // Copies the chosen character's stats into DataManager.player, so other code that
            // reads DataManager.player sees the most recent selection.
            DataManager.player.attack = pa.attack;
            DataManager.player.hp = pa.hp;
            DataManager.player.skillLevel = pa.skillLevel;
            DataManager.player.speed = pa.speed;



            hpcount.text = pa.hp.ToString();


            speedcount.text = pa.speed.ToString();


            attack.text = pa.attack.ToString();

            // The sliders take the raw attack and speed values, and a Slider clamps each value to
            // its own minimum and maximum.
            attackSlider.value = pa.attack;
            moveslider.value = pa.speed;
        }


    }

}
