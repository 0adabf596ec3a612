/*
 * Lets the player buy weapon id 0, equipped as guntype.buGun_b, by entering this object's trigger
 * and clicking the shared buy button. Entering rebinds the button to buttonEvent, and exiting
 * hides the button and tip. Here the button is hidden on a purchase or on a gold shortfall, and
 * stays shown after a refused duplicate.
 */
using UnityEngine;
using UnityEngine.UI;
namespace CompleteProject
{
    public class Weapon_B_l : MonoBehaviour
    {
        gunmanager gunmanager;
        private Button buy;
        private GameObject panel;
        private PlayerHealth playerh;
        private Text tip;
        private GameObject player;
        public int price;
        /// <summary>
        /// Reset to false at the start of each click's scan, so it reflects only the current
        /// gunsId.
        /// </summary>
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
                buy.gameObject.SetActive(false);
                tip.gameObject.SetActive(false);
            }
        }
        void buttonEvent()
        {
            if (playerh.goldCount >= price)
            {
                // Owned weapons are capped at three. At the cap, the current weapon is swapped for
                // this one.
                // One already owned is refused with the tip, whatever the count.
                if (DataManager.player.gunsId.Count < 3 || DataManager.player.gunsId.Contains(0))
                {
                    samegun = false;
                    for (int i = 0; i < DataManager.player.gunsId.Count; i++)
                    {
                        if (DataManager.player.gunsId[i] == 0)
                        {
                            // The loop keeps scanning after a match. Setting the flag more than
                            // once changes nothing.
                            tip.text = "已经有这把枪了"; samegun = true;
                            tip.gameObject.SetActive(true);
                        }
                    }
                    if (!samegun)
                    {
                        DataManager.player.gunsId.Add(0);
                        DataManager.player.currentGunsId = 0;
                        gunmanager.guntype = guntype.buGun_b;
                        gunmanager.item(guntype.buGun_b);
                        // Hidden only once the purchase is made. A duplicate refusal leaves the
                        // button up.
                        buy.gameObject.SetActive(false);
                        playerh.goldCount -= price;
                        Destroy(this.gameObject);
                    }
                }
                else
                {
                    // Swap path: with three ids excluding 0, for example [1, 2, 3] with current 3,
                    // the list becomes [1, 2, 0] and 0 is current.
                    DataManager.player.gunsId.Remove(DataManager.player.currentGunsId);
                    DataManager.player.gunsId.Add(0);
                    DataManager.player.currentGunsId = 0;
                    gunmanager.guntype = guntype.buGun_b;
                    gunmanager.item(guntype.buGun_b);
                    buy.gameObject.SetActive(false);
                    playerh.goldCount -= price;
                    Destroy(this.gameObject);
                }
            }
            else
            {
                tip.text = "金币数目不够";
                tip.gameObject.SetActive(true);
                // With too little gold, gold and gunsId stay unchanged and the button closes along
                // with the tip.
                buy.gameObject.SetActive(false);
            }
        }

    }
}
