/*
 * Sells weapon id 11 (guntype.lasergun_c) at a trigger zone using the shared buy button. Entering
 * as Player shows the button and binds buttonEvent, and exiting hides the button and tip. A click
 * with goldCount >= price either adds 11 to DataManager.player.gunsId or swaps it for the current
 * id, makes it current, equips through gunmanager, subtracts price and destroys the seller.
 */
using UnityEngine;
using UnityEngine.UI;

namespace CompleteProject
{
    public class Weapon_j_c : MonoBehaviour
    {
        gunmanager gunmanager;
        private Button buy;
        private GameObject panel;
        private PlayerHealth playerh;
        private Text tip;
        private GameObject player;
        public int price;
        bool samegun;
        private void Start()
        {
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
                buy.onClick.RemoveAllListeners();
                // Unbinding first means a click fires only this seller's purchase, even after the
                // player has walked through other sellers' zones.
                buy.onClick.AddListener(buttonEvent);
            }
        }

        private void OnTriggerExit(Collider other)
        {
            if (other.gameObject.tag == "Player")
            {
                buy.gameObject.SetActive(false);
                // The handler stays attached to the button. Only the next trigger entry replaces
                // it.
                tip.gameObject.SetActive(false);
            }
        }
        void buttonEvent()
        {
            if (playerh.goldCount >= price)
            {
                buy.gameObject.SetActive(false);
                // The cap is three weapons. Reaching it triggers a swap of the current weapon.
                // One already owned is refused with the tip, whatever the count.
                if (DataManager.player.gunsId.Count < 3 || DataManager.player.gunsId.Contains(11))
                {
                    samegun = false;
                    for (int i = 0; i < DataManager.player.gunsId.Count; i++)
                    {
                        // Matching ids show the tip and block the purchase. With [11, 2] nothing
                        // is charged and the seller stays.
                        if (DataManager.player.gunsId[i] == 11)
                        {
                            tip.text = "已经有这把枪了";
                            tip.gameObject.SetActive(true);
                            samegun = true;
                        }
                    }
                    if (!samegun)
                    {
                        gunmanager.guntype = guntype.lasergun_c;
                        gunmanager.item(guntype.lasergun_c);
                        DataManager.player.gunsId.Add(11);
                        DataManager.player.currentGunsId = 11;
                        buy.gameObject.SetActive(false);
                        playerh.goldCount -= price;
                        Destroy(this.gameObject);
                    }
                }
                else
                {
                    // Swap example: gunsId [3, 4, 10] with current 4 becomes [3, 10, 11], with 11
                    // current. The price is then charged, for example 300 gold minus a price of
                    // 200 leaves 100.
                    DataManager.player.gunsId.Remove(DataManager.player.currentGunsId);
                    DataManager.player.gunsId.Add(11);
                    DataManager.player.currentGunsId = 11;
                    gunmanager.guntype = guntype.lasergun_c;
                    gunmanager.item(guntype.lasergun_c);
                    buy.gameObject.SetActive(false);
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
