using UnityEngine;
using UnityEngine.UI;

namespace CompleteProject
{
    /// <summary>
    /// 玩家射击: shot damage and the flashbang charges with their label.
    /// </summary>
    public class PlayerShooting : MonoBehaviour
    {
        public int damagePerShot = 20;
        /// <summary>
        /// 闪光弹数量
        /// </summary>
        public int time;
        public Text times;

        /// <summary>
        /// Hides the shot effects, the objects under this one.
        /// </summary>
        public void DisableEffects()
        {
            for (int i = 0; i < transform.childCount; i++)
            {
                transform.GetChild(i).gameObject.SetActive(false);
            }
        }
    }
}
