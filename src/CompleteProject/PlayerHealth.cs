/*
 * Keeps the player's health, gold display and timed buffs in step with the UI and the shared
 * DataManager.player record. Start looks up scene objects by path and wires the buy and sound
 * buttons. Update fades the damage flash, refreshes the gold and health texts, pulls nearby gold
 * in and hides the tip after two seconds. TakeDamage lowers health and calls Death once; item
 * applies a pickup's effect and adds an icon to the skill grid, and each timed effect starts a
 * coroutine that undoes it and removes that icon. Trigger enter and exit decide which shop offer
 * BuyBtn sells.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;


namespace CompleteProject
{
    /// <summary>
    /// Start fetches an Animator, AudioSource and PlayerMovement from this GameObject and a
    /// PlayerShooting from a child, and every method below uses them.
    /// </summary>
    public class PlayerHealth : MonoBehaviour
    {
        /// <summary>
        /// 初始化的血量
        /// </summary>
        public int startingHealth = 100;
        /// <summary>
        /// 玩家当前的血量
        /// </summary>
        public int currentHealth;
         public Slider vs;
        /// <summary>
        /// 玩家血量条
        /// </summary>
        public Slider healthSlider;

        /// <summary>
        /// Rate given to Color.Lerp each frame. With 5 at 60 fps, each frame moves the damage image
        /// about 8% of the remaining way to clear.
        /// </summary>
        public float flashSpeed = 5f;
        /// <summary>
        /// 受到伤害后屏幕变红
        /// </summary>
        public Color flashColour = new Color(1f, 0f, 0f, 0.1f);

        /// <summary>
        /// Start replaces this with the component on the BackgroundMusic object. Its isopen is
        /// checked before each Play call in this class.
        /// </summary>
        public  SourceManager SourceManager;
        /// <summary>
        /// Set to flashColour on the frame after damage is taken, then faded toward clear.
        /// </summary>
        public Image damageImage;

        public AudioClip deathClip;

        /// <summary>
        /// 金币数量
        /// </summary>
        public int goldCount { get { return DataManager.player.gold; } set { DataManager.player.gold = value; } }
        /// <summary>
        /// 敌人爆炸攻击力
        /// </summary>
        public int enemyboomattack = 10;
        public LayerMask layer;

        /// <summary>
        /// Prefab cloned for each buff icon. A clone needs a child named Text with a Text component
        /// and an Image on its root, or the item case that builds it throws.
        /// </summary>
        public GameObject skill;
        /// <summary>
        /// Parent for every buff icon, found by scene path in Start.
        /// </summary>
        private Transform grid;
        private Button buy;
        public ItemType bufftype = ItemType.defult;
        public Button playerSourceManagerButton;

       
        /// <summary>
        /// Hidden until the first flashbang purchase shows it.
        /// </summary>
        private Transform skill3;

        /// <summary>
        /// Shown when a purchase fails. shoptip hides it after one second, and Update's two-second
        /// timer hides it if it is still up.
        /// </summary>
        public Text tip;
        /// <summary>
        /// Offer chosen by the last shop trigger entered: 1 for bottle, 2 for flashbang, reset to 0
        /// once a bought item is removed.
        /// </summary>
        private int type;
        public Text goldtext;
        private gunmanager gun;
        /// <summary>
        /// Set by a successful BuyBtn and blocks a second purchase. Leaving the trigger destroys
        /// the bought object and clears the flag.
        /// </summary>
        public bool isbuy;
        public Text bloomcount;

        /// <summary>
        /// Same component as playerMovement, since both come from GetComponent on this object. item
        /// raises its speed and the movetime coroutines lower it.
        /// </summary>
        private PlayerMovement moves;

         int digital = 0;

        private Camera mainCamera;
        private Animator anim;
        private AudioSource playerAudio;
        /// <summary>
        /// Number of presses of the sound button. Its parity decides whether PlayButton stops or
        /// restarts the audio.
        /// </summary>
        private int playTime = 0;
         shop shop;
        private PlayerMovement playerMovement;
        private PlayerShooting playerShooting;
        /// <summary>
        /// Lets Death run only once, even when damage keeps coming after health reaches zero.
        /// </summary>
        private bool isDead;
        /// <summary>
        /// Raised by TakeDamage and read on the next Update.
        /// </summary>
        private bool damaged;
        /// <summary>
        /// Number of flashbang purchases. Only the first one reveals skill3.
        /// </summary>
        private int boomcount;

        /// <summary>
        /// Seconds the tip has been visible, counted in Update.
        /// </summary>
        private float time;
        /// <summary>
        /// Every lookup uses a fixed name or path. If one object is missing, Start throws and the
        /// assignments after it are skipped.
        /// </summary>
        void Start()
        {
            gun = GameObject.Find("gunmanager").GetComponent<gunmanager>();
            grid = GameObject.Find("UI/MenuCanvas/Panel/jinengliebiao/grid").transform;
          buy  = GameObject.Find("UI/MenuCanvas/Panel/buy").GetComponent<Button>();
            skill3 = GameObject.Find("UI/MenuCanvas/Panel/skill3").transform;
            // Removing listeners first means a click runs BuyBtn once, however many times the
            // listener is set up.
            buy.onClick.RemoveAllListeners();
            buy.onClick.AddListener(BuyBtn);
            anim = GetComponent<Animator>();
            playerAudio = GetComponent<AudioSource>();
            playerMovement = GetComponent<PlayerMovement>();
            playerShooting = GetComponentInChildren<PlayerShooting>();
            shop= GameObject.Find("gameRoot/ShopManager").GetComponent<shop>();
            moves = GetComponent<PlayerMovement>();
            playerSourceManagerButton.onClick.AddListener(PlayButton);
            SourceManager = GameObject.Find("BackgroundMusic").GetComponent<SourceManager>();
        }
        
		/// <summary>
		/// An odd press stops playerAudio. An even press plays it again only when
		/// SourceManager.isopen, so with music off the second press stays silent.
		/// </summary>
		public void PlayButton()
        {
            playTime++;
            if (playTime%2==1)
            {
                playerAudio.Stop();
            }
            if (playTime % 2 == 0&& SourceManager.isopen)
            {
                playerAudio.Play();
            }
          
        }
        void Update()
        {
            if (damaged)
            {
                damageImage.color = flashColour;
            }
            else
            {
                damageImage.color = Color.Lerp(damageImage.color, Color.clear, flashSpeed * Time.deltaTime);
            }
            // Cleared after use, so one hit shows full flashColour for one frame and fading
            // resumes on the next frame.
            damaged = false;
            goldtext.text = DataManager.player.gold.ToString();
            // Shows the slider value. TakeDamage, item, BuyBtn and the heal coroutines set it
            // equal to currentHealth each time they change health.
            bloomcount.text = healthSlider.value.ToString();
            // Runs the gold pull-in check every frame.
            shiqu();
            
            // time counts only while the tip is visible. At two seconds the tip is hidden and time
            // resets.
            if (tip.gameObject.activeSelf)
            {
                time += Time.deltaTime;
                if (time>=2f)
                {
                    tip.gameObject.SetActive(false);
                    time = 0;
                }
            }
        }
        /// <summary>
        /// Subtracts amount with no floor, so health can go below zero. The result is stored in
        /// DataManager.player.hp and the slider. Death runs the first time health is zero or less;
        /// for example, 10 at 100 gives 90, and a later 100 gives -10 and death.
        /// </summary>
        public void TakeDamage(int amount)
        {
            damaged = true;
            currentHealth -= amount;
            DataManager.player.hp = currentHealth;
            healthSlider.value = currentHealth;
            if (SourceManager.isopen)
            {
                playerAudio.Play();
            }
            if (currentHealth <= 0 && !isDead)
            {
                Death();
            }
        }

        /// <summary>
        /// Stops shooting effects, fires the Die animator trigger and plays deathClip when sound is
        /// on. It then disables movement and shooting, so the player can no longer act.
        /// </summary>
        private void Death()
        {
            isDead = true;
            // 玩家被杀死后禁用射击
            playerShooting.DisableEffects();
            anim.SetTrigger("Die");
            if (SourceManager.isopen)
            {
                playerAudio.clip = deathClip;
                playerAudio.Play();
            }
            playerMovement.enabled = false;
            playerShooting.enabled = false;
            
        }

        /// <summary>
        /// Reloads the scene at build index 0.
        /// </summary>
        public void RestartLevel()
        {
            SceneManager.LoadScene(0);
        }
        /// <summary>
        /// Applies one ItemType. Most active cases clone skill, label it, parent it under grid and
        /// load its sprite from Resources. A timed effect hands its icon to a coroutine that undoes
        /// the effect and destroys it; a permanent effect leaves its icon in the grid.
        /// </summary>
        public void item(ItemType _item)
        {
            switch (_item)
            {
                case ItemType.defult:
                    break;
                case ItemType.AttackCount:
                    GameObject Skill1 = Instantiate(skill);
                   
                    Skill1.transform.SetParent(grid);
                    Text Skill1Text = Skill1.transform.Find("Text").GetComponent<Text>();
                    Skill1Text.text = "永久增加5%攻击力";
                    Skill1.GetComponent<Image>().sprite = Resources.Load<Sprite>("attack/icon_10_8");
                    // Adds 1 only while damagePerShot, counting any timed bonus active at the
                    // time, is below 40. For example, 39 goes to 40 and further pickups add
                    // nothing.
                    if (playerShooting.damagePerShot <40)
                    {
                        playerShooting.damagePerShot += 1;
                    }
                    break;
                case ItemType.AttackCount15:
                    GameObject Skill2 = Instantiate(skill);
                    Text Skill2Text	= Skill2.transform.Find("Text").GetComponent<Text>();
                    Skill2Text.text = "15秒内增加50%攻击力";
                    Skill2.transform.SetParent(grid);
                    Skill2.GetComponent<Image>().sprite = Resources.Load<Sprite>("attack/icon_10_5");
                    // waittimer subtracts this same 10 after 15 seconds. The two numbers must
                    // match, or the timed bonus leaves damage changed for good.
                    playerShooting.damagePerShot += 10;
                    StartCoroutine(waittimer(Skill2));
                    break;
                case ItemType.AttackCount30:
                    GameObject Skill3 = Instantiate(skill);
                    Text Skill3Text = Skill3.transform.Find("Text").GetComponent<Text>();
                    Skill3Text.text = "30秒内增加5%攻击力";
                    Skill3.transform.SetParent(grid);
                    Skill3.GetComponent<Image>().sprite = Resources.Load<Sprite>("attack/icon_10_6");
                    // waittimer30 takes back exactly these 5.
                    playerShooting.damagePerShot += 5;
                    StartCoroutine(waittimer30(Skill3));
                    break;
                case ItemType.AttackCount60:
                    GameObject Skill4 = Instantiate(skill);
                    Text Skill4Text = Skill4.transform.Find("Text").GetComponent<Text>();
                    Skill4Text.text = "60秒内增加3%攻击力";
                    Skill4.transform.SetParent(grid);
                    Skill4.GetComponent<Image>().sprite = Resources.Load<Sprite>("attack/icon_10_7");
                    // waittimer60 takes back exactly these 3.
                    playerShooting.damagePerShot += 3;
                    StartCoroutine(waittimer60(Skill4));
                    break;
                case ItemType.Addlife:
                    GameObject Skill5 = Instantiate(skill);
                    Text Skill5Text = Skill5.transform.Find("Text").GetComponent<Text>();
                    Skill5Text.text = "增加10点生命值";
                    Skill5.transform.SetParent(grid);
                    Skill5.GetComponent<Image>().sprite = Resources.Load<Sprite>("skillTexture/skill");
                    // Maximum health grows by 10 only while it is below 200, and health grows by
                    // the same amount. For example, 190 goes to 200, and later pickups still add
                    // an icon but no health.
                    if (startingHealth <200)
                    {
                        startingHealth += 10;
                        currentHealth += 10;
                        healthSlider.value = currentHealth;
                    }

                    break;
                case ItemType.Addlife15:
                    GameObject Skill6 = Instantiate(skill);
                    Text Skill6Text = Skill6.transform.Find("Text").GetComponent<Text>();
                    Skill6Text.text = "15秒内增加50％生命";
                    Skill6.transform.SetParent(grid);
                    Skill6.GetComponent<Image>().sprite = Resources.Load<Sprite>("skillTexture/skill");
                    // Uses the same under-200 check. From 190 the maximum goes to 240 for 15
                    // seconds. At 200 or more nothing is added, and the icon is destroyed after
                    // the buff's duration.
                    if (startingHealth < 200)
                    {
                        startingHealth += 50;
                        currentHealth += 50;
                        healthSlider.value = currentHealth;
                        // digital remembers how far health is below the maximum just after a timed
                        // life boost; each wait15/30/60 gets its own copy to work out how much to
                        // take back. A boost that added nothing takes nothing back.
                        digital = startingHealth - currentHealth;
                        // Example: at 80 of 100 the boost gives 130 of 150, so digital is 20.
                        // wait15 takes that 20 as an argument, so a later boost that rewrites the
                        // field does not change it.
                        StartCoroutine(wait15(Skill6, digital));
                    }
                    else
                    {
                        Destroy(Skill6, 15);
                    }
                    break;
                case ItemType.Addlife30:
                    GameObject Skill7 = Instantiate(skill);
                    Text Skill7Text = Skill7.transform.Find("Text").GetComponent<Text>();
                    Skill7Text.text = "30秒内增加35％生命";
                    Skill7.transform.SetParent(grid);
                    Skill7.GetComponent<Image>().sprite = Resources.Load<Sprite>("skillTexture/skill");
                    if (startingHealth < 200)
                    {
                        startingHealth += 35;
                        currentHealth += 35;
                        healthSlider.value = currentHealth;
                        digital = startingHealth - currentHealth;
                        // Same as the 15-second boost with 35 and wait30.
                        StartCoroutine(wait30(Skill7, digital));
                    }
                    else
                    {
                        Destroy(Skill7, 30);
                    }
                    break;
                case ItemType.Addlife60:
                    GameObject Skill8 = Instantiate(skill);
                    Text Skill8Text = Skill8.transform.Find("Text").GetComponent<Text>();
                    Skill8Text.text = "60秒内增加25％生命";
                    Skill8.transform.SetParent(grid);
                    Skill8.GetComponent<Image>().sprite = Resources.Load<Sprite>("skillTexture/skill");
                    if (startingHealth < 200)
                    {
                        startingHealth += 25;
                        currentHealth += 25;
                        healthSlider.value = currentHealth;
                        digital = startingHealth - currentHealth;
                        // Same as the 15-second boost with 25 and wait60.
                        StartCoroutine(wait60(Skill8, digital));
                    }
                    else
                    {
                        Destroy(Skill8, 60);
                    }
                    break;
                // Heals over time without changing the maximum. See waittime15 for the tick rule.
                case ItemType.life15:
                    GameObject life15 = Instantiate(skill);
                    Text life15Text = life15.transform.Find("Text").GetComponent<Text>();
                    life15Text.text = "15秒内增加50％生命";
                    life15.transform.SetParent(grid);
                    life15.GetComponent<Image>().sprite = Resources.Load<Sprite>("skillTexture/skill_boom");
                    StartCoroutine(waittime15(life15));
                    break;
                case ItemType.life30:
                    GameObject life30 = Instantiate(skill);
                    Text life30Text = life30.transform.Find("Text").GetComponent<Text>();
                    life30Text.text = "30秒内增加50％生命";
                    life30.transform.SetParent(grid);
                    life30.GetComponent<Image>().sprite = Resources.Load<Sprite>("skillTexture/skill_boom");
                    StartCoroutine(waittime30(life30));
                    break;
                case ItemType.life60:
                    GameObject life60 = Instantiate(skill);
                    Text life60Text = life60.transform.Find("Text").GetComponent<Text>();
                    life60Text.text = "60秒内增加50％生命";
                    life60.transform.SetParent(grid);
                    life60.GetComponent<Image>().sprite = Resources.Load<Sprite>("skillTexture/skill_boom");
                    StartCoroutine(waittime60(life60));
                    break;
                case ItemType.MoveSpeed:
                    GameObject movespeed = Instantiate(skill);
                    Text moveSkill = movespeed.transform.Find("Text").GetComponent<Text>();
                    moveSkill.text = "永久增加50％移动速度";
                    movespeed.transform.SetParent(grid);
                    movespeed.GetComponent<Image>().sprite = Resources.Load<Sprite>("attack/icon_10_4");
                   // Adds a twentieth of the current speed with no timer and no cap, so repeated
                   // pickups build on each other.
                   moves.speed =  moves.speed + moves.speed / 20;
                   
                    break;
                case ItemType.MoveSpeed15:
                    GameObject Movespeed15 = Instantiate(skill);
                    Text Movespeed15skill = Movespeed15.transform.Find("Text").GetComponent<Text>();
                    Movespeed15skill.text = "15秒增加50％移动速度";
                    Movespeed15.transform.SetParent(grid);
                    Movespeed15.GetComponent<Image>().sprite = Resources.Load<Sprite>("attack/icon_10_1");
                    // +50% now. movetime15 takes a third of the speed it sees then, so 10 becomes
                    // 15 and then 10 again.
                    moves.speed = moves.speed + moves.speed / 2;
                    StartCoroutine(movetime15(Movespeed15));
                    break;
                case ItemType.MoveSpeed30:
                    GameObject Movespeed30 = Instantiate(skill);
                    Text Movespeed30skill = Movespeed30.transform.Find("Text").GetComponent<Text>();
                    Movespeed30skill.text = "30秒增加50％移动速度";
                    Movespeed30.transform.SetParent(grid);
                    Movespeed30.GetComponent<Image>().sprite = Resources.Load<Sprite>("attack/icon_10_2");
                    // +25% is undone as -20% of the raised value, so 10 becomes 12.5 and then 10.
                    moves.speed = moves.speed + moves.speed / 4;
                    StartCoroutine(movetime30(Movespeed30));
                    break;
                case ItemType.MoveSpeed60:
                    GameObject Movespeed60 = Instantiate(skill);
                    Text Movespeed60skill = Movespeed60.transform.Find("Text").GetComponent<Text>();
                    Movespeed60skill.text = "60秒增加50％移动速度";
                    Movespeed60.transform.SetParent(grid);
                    Movespeed60.GetComponent<Image>().sprite = Resources.Load<Sprite>("attack/icon_10_3");
                    // +15%, undone as -3/23 of the raised value: 10 becomes 11.5 and then 10.
                    moves.speed = moves.speed + moves.speed*3/20;
                    StartCoroutine(movetime60(Movespeed60));
                    break;
                // The texiao, shootstrike, tanshe, baoji and jinenglengque cases only break, so
                // they change nothing and add no icon.
                case ItemType.texiao:
                    break;
                case ItemType.texiao15:
                    break;
                case ItemType.texiao30:
                    break;
                case ItemType.texiao60:
                    break;
                case ItemType.shootstrike:
                    break;
                case ItemType.shootstrike15:
                    break;
                case ItemType.shootstrike30:
                    break;
                case ItemType.shootstrike60:
                    break;
                case ItemType.tanshe:
                    break;
                case ItemType.tanshe15:
                    break;
                case ItemType.tanshe30:
                    break;
                case ItemType.tanshe60:
                    break;
                case ItemType.baoji:
                    break;
                case ItemType.jinenglengque:
                    break;
                case ItemType.jinenglengque15:
                    break;
                case ItemType.jinenglengque30:
                    break;
                case ItemType.jinenglengque60:
                    break;
                default:
                    break;
            }

        }

        /// <summary>
        /// Collects colliders within 1 unit of the player and sets ismove on each one tagged gold.
        /// A gold-tagged collider without a goldMove component makes GetComponent return null and
        /// throws here.
        /// </summary>
        public void shiqu() {
            Collider[] obj = Physics.OverlapSphere(transform.position, 1.0f);
            if (obj.Length != 0)
            {
                for (int i = 0; i < obj.Length; ++i)
                {
                    if (obj[i].tag == "gold")
                    {
                        obj[i].GetComponent<goldMove>().ismove = true;
                    }
                }
            }
        }
        /// <summary>
        /// An enemyboom contact deals enemyboomattack damage. A bottle or flashbang contact picks
        /// the offer type, shows the buy button and raises the matching shop flag. The listener
        /// reset keeps each click to one BuyBtn call.
        /// </summary>
        void OnTriggerEnter(Collider other)
        {
            if (other.gameObject.tag == "enemyboom")
            {
                TakeDamage(enemyboomattack);
            }
            if (other.gameObject.tag == "bottle")
            {
                type = 1;
                buy.gameObject.SetActive(true);
                buy.onClick.RemoveAllListeners();
                buy.onClick.AddListener(BuyBtn);
                shop.instance.name1 = true;
                
            }
            if (other.gameObject.tag == "flashbang")
            {
                type = 2;
                buy.gameObject.SetActive(true);
                buy.onClick.RemoveAllListeners();
                buy.onClick.AddListener(BuyBtn);
                shop.instance.name2 = true;
            }
        }
        /// <summary>
        /// Leaving either shop trigger hides the button. If something was bought, that trigger
        /// object is destroyed, so each one sells once. All four shop flags are cleared together.
        /// </summary>
        void OnTriggerExit(Collider other)
        {
            if (other.gameObject.tag == "flashbang"|| other.gameObject.tag == "bottle")
            {
                buy.gameObject.SetActive(false);
                if (isbuy)
                {
                    Destroy(other.gameObject);
                    isbuy = false;
                    type = 0;
                }
                shop.instance.name1 = false;
                shop.instance.name2 = false;
                shop.instance.name3 = false;
                shop.instance.name4 = false;
            }
        }

        /// <summary>
        /// A bottle costs 25 gold. At 50 health or more it fills to startingHealth; below 50 it
        /// adds half of startingHealth, so 30 of 100 becomes 80. A flashbang costs 20 and adds one
        /// to playerShooting.time and its text. A wrong type, a repeat purchase or too little gold
        /// hides the button and shows the tip.
        /// </summary>
        void BuyBtn()
        {
            if (type == 1 && isbuy == false && goldCount >= 25)
            {
                if (currentHealth>=50)
                {
                    currentHealth = startingHealth;
                }
                else
                {
                    currentHealth += startingHealth / 2;
                }
                DataManager.player.hp = currentHealth;
                healthSlider.value = currentHealth;
                goldCount -= 25;
                isbuy = true;
                buy.gameObject.SetActive(false);
            }
            else if(type == 2 && isbuy == false && goldCount >= 20)
            {
                // The two branches differ only in that the first purchase also shows skill3.
                if (boomcount==0 )
                {
                    skill3.gameObject.SetActive(true);
                    boomcount++;
                    playerShooting.time+=1;
                    playerShooting.times.text = playerShooting.time.ToString();
                }
                else if (boomcount > 0)
                {
                    boomcount++;
                    playerShooting.time+=1;
                    playerShooting.times.text = playerShooting.time.ToString();
                }
                goldCount -= 20;
                isbuy = true;
                
            }
            else
            {
                buy.gameObject.SetActive(false);
                tip.gameObject.SetActive(true);
                // Hides the tip after one second, sooner than Update's two-second timer.
                Invoke("shoptip", 1f);
            }
        }
        void shoptip()
        {
            tip.gameObject.SetActive(false);
        }

        /// <summary>
        /// Undoes AttackCount15 after 15 seconds and destroys its icon.
        /// </summary>
        IEnumerator waittimer(GameObject go) {
            yield return new WaitForSeconds(15);
            playerShooting.damagePerShot -= 10;
            Destroy(go);
        }
        /// <summary>
        /// Undoes AttackCount30 after 30 seconds.
        /// </summary>
        IEnumerator waittimer30(GameObject go)
        {
            yield return new WaitForSeconds(30);
            playerShooting.damagePerShot -= 5;
            Destroy(go);
        }
        /// <summary>
        /// Undoes AttackCount60 after 60 seconds.
        /// </summary>
        IEnumerator waittimer60(GameObject go)
        {
            yield return new WaitForSeconds(60);
            playerShooting.damagePerShot -= 3;
            Destroy(go);
        }
        IEnumerator wait15(GameObject go, int digital)
        {
            yield return new WaitForSeconds(15);
            startingHealth -= 50;
            // lost is how much health was lost since the boost: how much further below the
            // maximum it is than it was then. The bonus takes the loss first, so only what is left
            // of it is taken off. For example, with digital 0 and health 120 of 150, lost is 30,
            // so health drops by 20 to 100.
            int lost= Mathf.Clamp(startingHealth + 50 - currentHealth - digital, 0, 50);
            // When health fell by more than the bonus, lost clamps to 50 and health stays the
            // same. For example, at 60 of 150 with digital 20, the sum is 70, it clamps to 50, and
            // health remains 60 of 100.
            currentHealth = currentHealth - (50 - lost);
            healthSlider.value = currentHealth;
            Destroy(go);
        }
        IEnumerator wait30(GameObject go, int digital)
        {
            yield return new WaitForSeconds(30);
            startingHealth -= 35;
            int lost = Mathf.Clamp(startingHealth + 35 - currentHealth - digital, 0, 35);
            // Example: at 125 of 135 with digital 0, lost is 10, so health drops by 25 to 100.
            currentHealth = currentHealth - (35 - lost);
            healthSlider.value = currentHealth;
            Destroy(go);
        }
        IEnumerator wait60(GameObject go, int digital)
        {
            yield return new WaitForSeconds(60);
            startingHealth -= 25;
            int lost = Mathf.Clamp(startingHealth + 25 - currentHealth - digital, 0, 25);
            // Works the same way with a bonus of 25.
            currentHealth = currentHealth - (25 - lost);
            healthSlider.value = currentHealth;
            Destroy(go);
        }
        /// <summary>
        /// Checks every frame. Each time a full second has gathered, it adds 5 while health is
        /// below the maximum and counts a tick, for at most 15 ticks or 75 health. Health can pass
        /// the maximum by up to 4; for example, 98 of 100 becomes 103, and the next second clamps
        /// it to 100 and ends the loop.
        /// </summary>
        IEnumerator waittime15(GameObject go)
        {
            float time = 0;
            int i = 0;
            while (i < 15)
            {
                time += Time.deltaTime;
                if (time >= 1)
                {
                    if (currentHealth < startingHealth)
                    {
                        currentHealth += 5;
                        healthSlider.value = currentHealth;
                        // Resetting to 0 drops any time past the second, so ticks come slightly
                        // more than a second apart.
                        time = 0;
                        i++;
                    }
                    else
                    {
                        currentHealth = startingHealth;
                        healthSlider.value = currentHealth;
                        i = 15;
                    }
                }
                yield return null;
            }
             Destroy(go);
        }
        /// <summary>
        /// Same as waittime15 with up to 30 ticks, so at most 150 health.
        /// </summary>
        IEnumerator waittime30(GameObject go)
        {
            float time = 0;
            int i = 0;
            while (i < 30)
            {
                time += Time.deltaTime;
                if (time >= 1)
                {
                    if (currentHealth < startingHealth)
                    {
                        currentHealth += 5;
                        healthSlider.value = currentHealth;
                        time = 0;
                        i++;
                    }
                    else
                    {
                        currentHealth = startingHealth;
                        healthSlider.value = currentHealth;
                        i = 30;
                    }
                }
                yield return null;
            }
           Destroy(go);
        }
        /// <summary>
        /// Same as waittime15 with up to 60 ticks, so at most 300 health.
        /// </summary>
        IEnumerator waittime60(GameObject go)
        {
            float time = 0;
            int i = 0;
            while (i < 60)
            {
                time += Time.deltaTime;
                if (time >= 1)
                {
                    if (currentHealth < startingHealth)
                    {
                        currentHealth += 5;
                        healthSlider.value = currentHealth;
                        time = 0;
                        i++;
                    }
                    else
                    {
                        currentHealth = startingHealth;
                        healthSlider.value = currentHealth;
                        i = 60;
                    }
                }
                yield return null;
            }
           Destroy(go);
        }
        /// <summary>
        /// Undoes MoveSpeed15 after 15 seconds and destroys its icon.
        /// </summary>
        IEnumerator movetime15(GameObject go)
        {
            yield return new WaitForSeconds(15);
            moves.speed = moves.speed - moves.speed / 3;
           Destroy(go);
        }
        /// <summary>
        /// Undoes MoveSpeed30 after 30 seconds.
        /// </summary>
        IEnumerator movetime30(GameObject go)
        {
            yield return new WaitForSeconds(30);
            moves.speed = moves.speed - moves.speed /5;
            Destroy(go);
        }
        /// <summary>
        /// Undoes MoveSpeed60 after 60 seconds.
        /// </summary>
        IEnumerator movetime60(GameObject go)
        {
            yield return new WaitForSeconds(60);
            moves.speed = moves.speed - moves.speed*3/23;
            Destroy(go);
        }
    }
}
