/*
 * Handles buying weapon id 4 (guntype.buGun_z) when the Player stands in this object's trigger.
 * Entering shows and rebinds the shared buy button, and exiting hides it and the tip. On a paid
 * click with the id not yet owned, gunmanager equips the weapon first, and then the id goes into
 * DataManager.player.gunsId and 5 into gunmanager.playergun. At three owned ids the current one is
 * swapped instead.
 */
using UnityEngine;
using UnityEngine.UI;

namespace CompleteProject
{
    public class Weapon_B_z : MonoBehaviour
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
            // The tip lives under the player's canvas. transform.Find reaches it even while it is
            // inactive.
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
                // Hidden before any ownership check, so after a duplicate refusal the player has
                // to re-enter the trigger to see the button.
                buy.gameObject.SetActive(false);
                // Three weapons is the cap. At the cap, the held weapon is exchanged for this one.
                // One already owned is refused with the tip, whatever the count.
                if (DataManager.player.gunsId.Count < 3 || DataManager.player.gunsId.Contains(4))
                {
                    samegun = false;
                    for (int i = 0; i < DataManager.player.gunsId.Count; i++)
                    {
                        if (DataManager.player.gunsId[i] == 4)
                        {
                            tip.text = "已经有这把枪了";
                            tip.gameObject.SetActive(true);
                            samegun = true;
                        }
                    }
                    if (!samegun)
                    {
                        // In this add path gunmanager is told the type before gunsId and
                        // currentGunsId change. The swap path below updates them first.
                        gunmanager.guntype = guntype.buGun_z;
                        gunmanager.item(guntype.buGun_z);
                        DataManager.player.gunsId.Add(4);
                        DataManager.player.currentGunsId = 4;
                        gunmanager.playergun.Add(5);
                        buy.gameObject.SetActive(false);
                        playerh.goldCount -= price;
                        Destroy(this.gameObject);
                    }
                }
                else
                {
                    // Swap example: gunsId [1, 2, 3] with current 3 becomes [1, 2, 4], and 4 is
                    // current. Unlike the add path, nothing goes into playergun.
                    DataManager.player.gunsId.Remove(DataManager.player.currentGunsId);
                    DataManager.player.gunsId.Add(4);
                    DataManager.player.currentGunsId = 4;
                    gunmanager.guntype = guntype.buGun_z;
                    gunmanager.item(guntype.buGun_z);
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
