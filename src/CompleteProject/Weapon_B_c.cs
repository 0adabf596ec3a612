/*
 * Sells one weapon from a trigger zone. When the Player-tagged collider enters, the shared buy
 * button on the menu panel is shown and wired to this seller's click handler. Leaving hides the
 * button and the tip. A paid click records weapon id 1 in DataManager.player.gunsId, makes it
 * current, equips guntype.buGun_c through gunmanager, subtracts price from the player's gold and
 * destroys the seller. Every handler uses the references that Start looks up.
 */
using UnityEngine;
using UnityEngine.UI;

namespace CompleteProject
{
    public class Weapon_B_c : MonoBehaviour
    {
        gunmanager gunmanager;
        private Button buy;
        private GameObject panel;
        private PlayerHealth playerh;
        private Text tip;
        private GameObject player;
        public int price;
        bool samegun;
        public Transform tips;
        private void Start()
        {
            // GameObject.Find only sees active objects, so the gunmanager, the panel and Player
            // must be active when Start runs. transform.Find also reaches inactive children, which
            // lets the hidden buy button and tip be found through their parents.
            gunmanager = GameObject.Find("gameRoot/gunmanager").GetComponent<gunmanager>();
            panel = GameObject.Find("UI/MenuCanvas/Panel");
            buy = panel.transform.Find("buy").GetComponent<Button>();
            playerh = GameObject.Find("Player").GetComponent<PlayerHealth>();
            player = GameObject.Find("Player");
            tip = player.transform.Find("Canvas/tip").GetComponent<Text>();
        }

        private void OnTriggerEnter(Collider other)
        {  
            if (other.gameObject.tag == "Player")
            {
                buy.gameObject.SetActive(true);
                // Every seller here shares one buy button. Clearing its runtime listeners first
                // leaves only this seller's handler, so one click can't run the purchase of each
                // seller the player has entered.
                buy.onClick.RemoveAllListeners();
                buy.onClick.AddListener(buttonEvent);
            }
        }

        private void OnTriggerExit(Collider other)
        {
            if (other.gameObject.tag == "Player")
            {
                buy.gameObject.SetActive(false);
                tip.gameObject.SetActive(false);
            }
        }
        void buttonEvent()
        {
            if (playerh.goldCount >= price)
            {
                buy.gameObject.SetActive(false);
                // Three owned weapons is the cap. Below it the weapon is added; at it the current
                // weapon is swapped out.
                // One already owned is refused with the tip, whatever the count.
                if (DataManager.player.gunsId.Count < 3 || DataManager.player.gunsId.Contains(1))
                {
                    samegun = false;
                    for (int i = 0; i < DataManager.player.gunsId.Count; i++)
                    {
                        if (DataManager.player.gunsId[i] == 1)
                        {
                            tip.text = "已经有这把枪了";
                            tip.gameObject.SetActive(true);
                            Debug.Log("列表中有这把枪" + DataManager.player.gunsId[i]);
                            samegun = true;
                        }
                    }
                    if (!samegun)
                    {
                        DataManager.player.gunsId.Add(1);
                        DataManager.player.currentGunsId = 1;
                        gunmanager.guntype = guntype.buGun_c;
                        gunmanager.item(guntype.buGun_c);
                        Debug.Log("列表中没有这把枪" + DataManager.player.currentGunsId + "新加入这把枪" + 1);
                        playerh.goldCount -= price;
                        Destroy(this.gameObject);
                    }

                }
                else
                {
                    // Swap path, reached only with at least three ids and no 1 among them. With
                    // [0, 2, 3] and current 2, Remove drops the first 2, leaving [0, 3], and Add
                    // then gives [0, 3, 1].
                    DataManager.player.gunsId.Remove(DataManager.player.currentGunsId);
                    DataManager.player.gunsId.Add(1);
                    DataManager.player.currentGunsId = 1;
                    gunmanager.guntype = guntype.buGun_c;
                    gunmanager.item(guntype.buGun_c);
                    playerh.goldCount -= price;
                    Destroy(this.gameObject);
                }
            }
            else
            {
                tip.text = "金币数目不够";
                tip.gameObject.SetActive(true);
            }
        }
    }
}
