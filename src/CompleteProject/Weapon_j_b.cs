/*
 * Trigger-zone seller for weapon id 10, equipped as guntype.lasergun_b. Entering the zone as
 * Player rebinds the shared buy button to buttonEvent, and leaving hides it and the tip. A paid
 * click equips the laser through gunmanager, then adds id 10 to DataManager.player.gunsId or swaps
 * it for the current id, charges price and destroys this object.
 */
using UnityEngine;
using UnityEngine.UI;

namespace CompleteProject
{
    public class Weapon_j_b : MonoBehaviour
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
            // GameObject.Find needs Player active. Transform.Find then reaches its canvas tip even
            // when the tip is hidden.
            tip = player.transform.Find("Canvas/tip").GetComponent<Text>();
        }

        private void OnTriggerEnter(Collider other)
        {
            if (other.gameObject.tag == "Player")
            {
                buy.gameObject.SetActive(true);
                buy.onClick.RemoveAllListeners();
                // The single buy button serves every seller here, so its earlier runtime listeners
                // are cleared before this one is bound.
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
                // Under three weapons, this one is appended. At three, it replaces the weapon
                // currently held.
                // One already owned is refused with the tip, whatever the count.
                if (DataManager.player.gunsId.Count < 3 || DataManager.player.gunsId.Contains(10))
                {
                    // Cleared each click. With gunsId [0, 10] the loop matches index 1, shows the
                    // tip and charges nothing.
                    samegun = false;
                    for (int i = 0; i < DataManager.player.gunsId.Count; i++)
                    {
                        if (DataManager.player.gunsId[i] == 10)
                        {
                            tip.text = "已经有这把枪了";
                            tip.gameObject.SetActive(true);
                            samegun = true;
                        }
                    }
                    if (!samegun)
                    {
                        gunmanager.guntype = guntype.lasergun_b;
                        gunmanager.item(guntype.lasergun_b);
                        DataManager.player.gunsId.Add(10);
                        DataManager.player.currentGunsId = 10;
                        buy.gameObject.SetActive(false);
                        playerh.goldCount -= price;
                        Destroy(this.gameObject);
                    }
                }
                else
                {
                    // Swap example: [0, 1, 2] with current 0 becomes [1, 2, 10]. The weapon is
                    // equipped after the list changes here, but before it on the add path.
                    DataManager.player.gunsId.Remove(DataManager.player.currentGunsId);
                    DataManager.player.gunsId.Add(10);
                    DataManager.player.currentGunsId = 10;
                    gunmanager.guntype = guntype.lasergun_b;
                    gunmanager.item(guntype.lasergun_b);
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
