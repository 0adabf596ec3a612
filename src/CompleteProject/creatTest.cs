using UnityEngine;

namespace CompleteProject
{
	/// <summary>
	/// 生成宝箱敌人控制器
	/// </summary>
	public class creatTest : MonoBehaviour
    {
        /// <summary>
        /// 宝箱点
        /// </summary>
        public GameObject[] target;
        /// <summary>
        /// 生成宝箱开关
        /// </summary>
        public bool iscerat;
        /// <summary>
        /// 敌人生成点
        /// </summary>
        public Transform enemypoint;
        sceneceManager scenceM;
        // Use this for initialization
        void Start()
        {
            enemypoint = transform.parent.Find("enemypoint");
            scenceM = GameObject.Find("gameRoot/scenceMannager").GetComponent<sceneceManager>();

        }

        // Update is called once per frame
        void Update()
        {

            // While iscerat stays true, Createst runs every frame and moves one pooled enemy each
            // frame.
            if (iscerat)
            {
                Createst();
                }
        }
        public void Createst()
        {
            if (scenceM.allenemys.Count != 0)
            {
                // Random.Range with ints excludes the upper bound, so b is always a valid index
                // into allenemys.
                int b = Random.Range(0, scenceM.allenemys.Count);//random前包含，random后不包含
                // The pooled enemy is kept inactive and only moved to this room's position.
                scenceM.allenemys[b].gameObject.SetActive(false);
                scenceM.allenemys[b].gameObject.transform.position = transform.parent.position;
            }

        }
    }
}
