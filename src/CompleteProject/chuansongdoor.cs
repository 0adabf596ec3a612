/*
 * Marks the level exit. Entering hides the tip text, and on every physics step that the player
 * stays inside, the HUD's GameOverManager gets isover set to true.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

namespace CompleteProject
{
	/// <summary>
	/// 下章大厅指示门
	/// </summary>
	public class chuansongdoor : MonoBehaviour
    {
        GameOverManager gameover;
        PlayerHealth player;
        public Text tip;
        // Use this for initialization
        void Start()
        {
            gameover = GameObject.Find("UI/HUDCanvas").GetComponent<GameOverManager>();
            player = GameObject.Find("Player").GetComponent<PlayerHealth>();
        }
        void OnTriggerEnter(Collider other)
        {
            if (other.gameObject.tag == "Player")
            {
                tip.gameObject.SetActive(false);
            }
        }
        void OnTriggerStay(Collider other)
        {
            if (other.gameObject.tag == "Player")
            {
                // This runs on every physics step while the player is inside, so isover stays set
                // for as long as the player remains.
                gameover.isover = true;
            }
        }
        IEnumerator waittime()
        {
            yield return new WaitForSeconds(2f);
            tip.gameObject.SetActive(false);
        }
	}
}
