using System.Collections.Generic;
using UnityEngine;

namespace CompleteProject
{
    /// <summary>
    /// 枪械管理: equips the gun bought, under the player's gun point, in place of the one held.
    /// </summary>
    public class gunmanager : MonoBehaviour
    {
        public guntype guntype;
        /// <summary>
        /// Guns the player took, in the shop's own numbering.
        /// </summary>
        public List<int> playergun = new List<int>();
        /// <summary>
        /// Bullet gun prefabs by stored id 0-4.
        /// </summary>
        public GameObject[] guns;
        /// <summary>
        /// The laser beam "Eff-Bullet-J-01", left hidden until buttonEvent fires it.
        /// </summary>
        public GameObject laser;
        GameObject held;

        public void item(guntype type)
        {
            bool islaser = type >= guntype.lasergun_b;
            Transform point = GameObject.Find(islaser ? "Player/gunpoint_j" : "Player/gunpoint").transform;
            if (held != null)
            {
                Destroy(held);
            }
            held = Instantiate(islaser ? laser : guns[(int)type], point.position, point.rotation);
            held.transform.SetParent(point);
            held.SetActive(!islaser);
        }
    }
}
