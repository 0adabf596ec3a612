/*
 * Shows the tip text while the player is inside this trigger and hides it when the player leaves.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 提示玩家可以使用过场动画，也就是碰撞看视频触发特效。
/// </summary>
public class collision : MonoBehaviour
{
    public Text tips;
    void OnTriggerEnter(Collider other)
    {
        if (other.gameObject.tag == "Player")
        {
            tips.gameObject.SetActive(true);
        }
    }
    void OnTriggerExit(Collider other)
    {
        if (other.gameObject.tag == "Player")
        {
            tips.gameObject.SetActive(false);
        }
    }
}
