/*
 * When the player enters this trigger, the shop panel is shown and the health and movement UI are
 * hidden; nothing here restores them.
 */
using UnityEngine;

namespace CompleteProject
{
    /// <summary>
    /// 碰撞到宝箱，让移动面板和血量隐藏，激发宝箱面板。
    /// </summary>
    public class boxshop : MonoBehaviour
    {
        public Transform heathUI;
        public Transform moveui;
        public Transform panel;
        void OnTriggerEnter(Collider other)
        {
            if (other.gameObject.tag == "Player")
            {
                panel.gameObject.SetActive(true);
                heathUI.gameObject.SetActive(false);
                moveui.gameObject.SetActive(false);
            }
        }

    }
}
