/*
 * When the player enters this trigger, the scene manager builds a new scene section at the
 * grandparent's position, up to two in total; after that, it clears the manager's point lists.
 */
using UnityEngine;

namespace CompleteProject
{
	/// <summary>
	/// 碰撞到场景切换触发器，生成第三个场景。
	/// </summary>
	public class collisionplayer : MonoBehaviour
	{
        void OnTriggerEnter(Collider other)
        {
            if (other.gameObject.tag == "Player")
            {
                // The manager's shared timer counts scenes created here, so only the first two
                // triggers build one.
                if (sceneceManager.instance.timer < 2)
                {
                    sceneceManager.instance.CreatScence(base.transform.parent.parent.position);
                    sceneceManager.instance.timer++;
                    // Disabling this collider means each trigger builds at most one scene.
                    gameObject.GetComponent<BoxCollider>().enabled = false;

                }
                else
                {
                    sceneceManager.instance.pointlist.Clear();
                    sceneceManager.instance.sameDistancePoint.Clear();
                }
            }
        }
	}
}
