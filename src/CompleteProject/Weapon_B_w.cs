/*
 * Trigger-zone seller for weapon id 3, equipped as guntype.buGun_w. Entering binds the shared buy
 * button to buttonEvent, and exiting hides the button and tip. A click with enough gold either
 * appends 3 to DataManager.player.gunsId or swaps out the current id, charges price and destroys
 * the seller. Only the append path also records 4 in gunmanager.playergun.
 */
using UnityEngine;
using UnityEngine.UI;

namespace CompleteProject
{
    public class Weapon_B_w : MonoBehaviour {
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
                // RemoveAllListeners clears only listeners added from code. This keeps any other
                // seller's buttonEvent from firing on the same click.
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
                // Under three weapons, this one is added. At three, the current weapon is
                // replaced.
                // One already owned is refused with the tip, whatever the count.
                if (DataManager.player.gunsId.Count < 3 || DataManager.player.gunsId.Contains(3))
                {
                    samegun = false;
                    for (int i = 0; i < DataManager.player.gunsId.Count; i++)
                    {
                        if (DataManager.player.gunsId[i] == 3)
                        {
                            tip.text = "已经有这把枪了";
                            tip.gameObject.SetActive(true);
                            samegun = true;
                        }
                    }
                    if (!samegun)
                    {
                        DataManager.player.gunsId.Add(3);
                        DataManager.player.currentGunsId = 3;
                        gunmanager.guntype = guntype.buGun_w;
                        gunmanager.item(guntype.buGun_w);
                        // Runs only on the append path. The swap branch below leaves
                        // gunmanager.playergun untouched.
                        gunmanager.playergun.Add(4);
                        buy.gameObject.SetActive(false);
                        playerh.goldCount -= price;
                        Destroy(this.gameObject);
                    }
                }
                else
                {
                    // Swap example: with gunsId [0, 1, 2] and current 1, Remove leaves [0, 2] and
                    // Add gives [0, 2, 3]. If the current id appears twice, only its first entry
                    // is removed.
                    DataManager.player.gunsId.Remove(DataManager.player.currentGunsId);
                    DataManager.player.gunsId.Add(3);
                    DataManager.player.currentGunsId = 3;
                    gunmanager.guntype = guntype.buGun_w;
                    gunmanager.item(guntype.buGun_w);
                    buy.gameObject.SetActive(false);
                    playerh.goldCount -= price;
                    Destroy(this.gameObject);
                }
            }
            else
            {
                // With too little gold, only the tip changes. The button stays visible, so the
                // player can click again.
                tip.text = "金币数目不够";
                tip.gameObject.SetActive(true);
            }
        }
    }
}
