/*
 * Runs a trigger-zone shop for weapon id 2 (guntype.buGun_g) through the shared buy button.
 * Entering shows the button and binds buttonEvent to it, and exiting hides the button and tip. A
 * click with enough gold adds or swaps the id in DataManager.player.gunsId, makes it current,
 * equips it through gunmanager, charges price and removes the seller.
 */
using UnityEngine;
using UnityEngine.UI;

namespace CompleteProject
{
    public class Weapon_B_g : MonoBehaviour
    {
        gunmanager gunmanager;
        private Button buy;
        private GameObject panel;
        private PlayerHealth playerh;
        private Text tip;
        private GameObject player;
        /// <summary>
        /// A purchase needs goldCount &gt;= price. With 100 gold and a price of 100 the purchase
        /// goes through and leaves 0.
        /// </summary>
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
                buy.onClick.AddListener(buttonEvent);
            }
        }

        private void OnTriggerExit(Collider other)
        {
            if (other.gameObject.tag == "Player")
            {
                // The click listener stays bound here. It is replaced only when a trigger is next
                // entered.
                buy.gameObject.SetActive(false);
                tip.gameObject.SetActive(false);
            }
        }
        void buttonEvent()
        {
            if (playerh.goldCount >= price)
            {
                // The button is hidden before the ownership check, so a refused duplicate also
                // closes it until the trigger is entered again.
                buy.gameObject.SetActive(false);
                // Below three weapons the new one is appended. At three, the weapon currently held
                // is replaced.
                // One already owned is refused with the tip, whatever the count.
                if (DataManager.player.gunsId.Count < 3 || DataManager.player.gunsId.Contains(2))
                {
                    samegun = false;
                    // With gunsId [2, 0] the scan matches at index 0, so the tip shows, no gold is
                    // taken and the seller stays in the scene.
                    for (int i = 0; i < DataManager.player.gunsId.Count; i++)
                    {
                        if (DataManager.player.gunsId[i] == 2)
                        {
                            tip.text = "已经有这把枪了";
                            tip.gameObject.SetActive(true);
                            samegun = true;
                        }
                    }
                    if (!samegun)
                    {
                        DataManager.player.gunsId.Add(2);
                        DataManager.player.currentGunsId = 2;
                        gunmanager.guntype = guntype.buGun_g;
                        gunmanager.item(guntype.buGun_g);
                        playerh.goldCount -= price;
                        Destroy(this.gameObject);
                    }

                }
                else
                {
                    DataManager.player.gunsId.Remove(DataManager.player.currentGunsId);
                    DataManager.player.gunsId.Add(2);
                    DataManager.player.currentGunsId = 2;
                    gunmanager.guntype = guntype.buGun_g;
                    gunmanager.item(guntype.buGun_g);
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
