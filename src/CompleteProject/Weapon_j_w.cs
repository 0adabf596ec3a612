/*
 * Shop pickup that sells gun id 13 through a buy button and a tip shared with the other pickups.
 * Entering the trigger rebinds the button to this pickup's buttonEvent, and exiting hides both. A
 * purchase checks gold, then adds gun 13 or replaces the current gun with it when three are
 * already held. It then updates gunmanager, deducts price and destroys this object.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
namespace CompleteProject
{
    public class Weapon_j_w : MonoBehaviour
    {
        gunmanager gunmanager;

        Button buy;
        GameObject panel;
        PlayerHealth playerh;
        /// <summary>
        /// Compared with &gt;=, so exact gold suffices.
        /// </summary>
        public int price;
        Text tip;
        private GameObject player;
        /// <summary>
        /// Lets the scan skip the grant when id 13 is already owned.
        /// </summary>
        bool samegun = false;

        void Start()
        {
            gunmanager = GameObject.Find("gameRoot/gunmanager").GetComponent<gunmanager>();
            panel = GameObject.Find("UI/MenuCanvas/Panel");
            buy = panel.transform.Find("buy").GetComponent<Button>();
            playerh = GameObject.Find("Player").GetComponent<PlayerHealth>();
            player = GameObject.Find("Player");
            // The lookups assume these scene paths exist; a missing one throws later, on first
            // use.
            tip = player.transform.Find("Canvas/tip").GetComponent<Text>();
        }

        void OnTriggerEnter(Collider other)
        {
            if (other.gameObject.tag == "Player")
            {
                buy.gameObject.SetActive(true);
                // Clearing keeps only this pickup's handler on the shared button.
                buy.onClick.RemoveAllListeners();
                //添加单击事件处理函数  
                buy.onClick.AddListener(buttonEvent);
            }
        }
        void OnTriggerExit(Collider other)
        {
            if (other.gameObject.tag == "Player")
            {
                buy.gameObject.SetActive(false);
                // Exiting also hides a tip left by a refused purchase.
                tip.gameObject.SetActive(false);
            }
        }
        void buttonEvent()
        {
            if (playerh.goldCount >= price)
            {
                buy.gameObject.SetActive(false);
                // At most three guns are held. With 0 to 2 held this one is added; with 3 it
                // replaces the current gun.
                // One already owned is refused with the tip, whatever the count.
                if (DataManager.player.gunsId.Count < 3 || DataManager.player.gunsId.Contains(13))
                {
                    samegun = false;
                    for (int i = 0; i < DataManager.player.gunsId.Count; i++)
                    {
                        if (DataManager.player.gunsId[i] == 13)
                        {
                            tip.text = "已经有这把枪了";
                            tip.gameObject.SetActive(true);
                            samegun = true;
                        }
                    }
                    if (!samegun)
                    {
                        gunmanager.guntype = guntype.lasergun_w;
                        gunmanager.item(guntype.lasergun_w);
                        DataManager.player.gunsId.Add(13);
                        DataManager.player.currentGunsId = 13;
                        buy.gameObject.SetActive(false);
                        playerh.goldCount -= price;
                        Destroy(gameObject);
                    }
                }
                else
                {
                    // Here the list holds three guns, none of them 13. Removing currentGunsId, say
                    // 5 from [2,5,9], and adding 13 gives [2,9,13].
                    DataManager.player.gunsId.Remove(DataManager.player.currentGunsId);
                    DataManager.player.gunsId.Add(13);
                    DataManager.player.currentGunsId = 13;

                    gunmanager.guntype = guntype.lasergun_w;
                    gunmanager.item(guntype.lasergun_w);
                    buy.gameObject.SetActive(false);
                    // Gold is deducted here, for example from 250 to 50 at price 200.
                    playerh.goldCount -= price;
                    // Destroying the pickup stops it from being sold twice.
                    Destroy(gameObject);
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
