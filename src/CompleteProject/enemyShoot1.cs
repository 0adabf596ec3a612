using UnityEngine;

namespace CompleteProject
{
    /// <summary>
    /// 敌人子弹: flies along its forward at speed; tagged "enemyboom" so it hurts the player.
    /// </summary>
    public class enemyShoot1 : MonoBehaviour
    {
        public float speed;

        void Update()
        {
            transform.position = transform.position + transform.forward * speed * Time.deltaTime;
        }
    }
}
