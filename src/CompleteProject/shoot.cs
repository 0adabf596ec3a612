using UnityEngine;

namespace CompleteProject
{
    /// <summary>
    /// 激光: on the laser beam; OneShot is set while the fire button is held.
    /// </summary>
    public class shoot : MonoBehaviour
    {
        public bool OneShot;
    }
}
