using UnityEngine;
using UnityEngine.UI;

namespace CompleteProject
{
    public class gun : MonoBehaviour
    {
        public Button buy;
        gunmanager gunmanager;
        // Use this for initialization
        void Start()
        {
            buy = GameObject.Find("UI/MenuCanvas/Panel/buy").GetComponent<Button>();
            gunmanager = GameObject.Find("gameRoot/gunmanager").GetComponent<gunmanager>();
        }



        private void OnTriggerEnter(Collider other)
        {
            if (other.gameObject.tag == "Player")
            {
                //如果是玩家 显示购买按钮
                buy.gameObject.SetActive(true);
                // The buy button is shared, so its listeners are cleared before this one is added.
                buy.onClick.RemoveAllListeners();
                buy.onClick.AddListener(buybuttonn);
            }
        }

        private void OnTriggerExit(Collider other)
        {
            if (other.gameObject.tag == "Player")
            {
                // Hides the button but leaves its listeners attached.
                buy.gameObject.SetActive(false);
            }
        }
        public void buybuttonn() {
        }
    }
}
