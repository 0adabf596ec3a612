/*
 * Starts a run when the player touches this trigger. It switches on the health UI and scene root,
 * swaps from the first camera to the main one, sets health and shows a tip for three seconds. It
 * then pools enemies, moves the player to point1 and has sceneceManager place the first room.
 */
using UnityEngine;
using UnityEngine.UI;
namespace CompleteProject
{
    public class start : MonoBehaviour
    {
        public Transform heathUi;
        public Transform Scence;
        public Transform mainscence;

        public Camera main;
        public Camera first;

        public Image tip;
        public Light bgLight;
        sceneceManager scence;
        private GameOverManager gameover;
        public Transform point1;
        void Start()
        {
            // Both are found once, by hierarchy path.
            scence = GameObject.Find("gameRoot/scenceMannager").GetComponent<sceneceManager>();
            gameover = GameObject.Find("UI/HUDCanvas").GetComponent<GameOverManager>();
        }
        /// <summary>
        /// OnTriggerStay runs on every physics step the player is inside, so this setup repeats
        /// until the player leaves the trigger.
        /// </summary>
        private void OnTriggerStay(Collider other)
        {
            if (other.gameObject.tag == "Player")
            {
                heathUi.gameObject.SetActive(true);
                Scence.gameObject.SetActive(true);
                gameover.isplaying = true;
                mainscence.gameObject.SetActive(false);
                first.gameObject.SetActive(false);
                main.gameObject.SetActive(true);
                other.GetComponent<PlayerHealth>().currentHealth = DataManager.player.hp;
                // Overrides the health value set on the previous line, so the player always enters
                // with 100, and the bar shows that.
                other.GetComponent<PlayerHealth>().currentHealth = 100;
                other.GetComponent<PlayerHealth>().healthSlider.value = other.GetComponent<PlayerHealth>().currentHealth;
                tip.gameObject.SetActive(true);
                Invoke("waiter", 3);
                // Enemies are pooled before Init places the first room.
                scence.startcreatEnenmy();
                other.transform.position = point1.position;
                scence.Init();
            }

        }
        void waiter()
        {
            tip.gameObject.SetActive(false);
        }
    }
}
