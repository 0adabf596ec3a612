using UnityEngine;

namespace CompleteProject { 
    /// <summary>
    /// The class only stores the enemyCreatPoint transform for other code to read.
    /// </summary>
    public class enemycreatpoint : MonoBehaviour
    {
        /// <summary>
        /// 敌人生成点
        /// </summary>
        public Transform enemyCreatPoint;


        // Use this for initialization
        void Start()
        {

        }

        // Update is called once per frame
        void Update()
        {

        }

    }
}
