using UnityEngine;
using UnityEngine.UI;
namespace CompleteProject
{
    public class shop : MonoBehaviour
    {
        /// <summary>
        /// An instance field, not a static one, so it is only reachable through a reference to this
        /// shop.
        /// </summary>
        public shop instance;
        public bool name1;
        public bool name2;
        public bool name3;
        public bool name4;
        // Start is called before the first frame update
        void Start()
        {
            instance = this;
        }
    }
}
