/*
 * Launches pooled projectiles for a skill and shows a tip while the player stands in its trigger.
 * CreatEvent fires up to three projectiles, one from each of point1 to point3 along that point's
 * forward axis, and Creatshouboom fires one from this object with attack fixed at 20. Both take
 * objects from BulletsPool and set Rigidbody velocity to forward times speed. hitRate maps a list
 * of relative weights to a weighted random index.
 */
using UnityEngine;
using UnityEngine.UI;
namespace CompleteProject
{
    public class skills1 : MonoBehaviour
    {
        public Transform point1;
        public Transform point2;
        public Transform point3;
        public Transform[] boom; 

        public Text tip;

        /// <summary>
        /// Damage given to each CreatEvent projectile.
        /// </summary>
        public int attackcount;
        GameObject go;

        public bool iszuoshang;
        public bool iszuzhou;
        public bool isbingdong;
        public bool isbaoji;

        public bool chengshebaoji;
        public bool isbaoji3;

        /// <summary>
        /// Weight pairs in hitRate's string format. With 0.95 and 0.05 the weights are 950 and 50,
        /// so index 1 comes up for draws 951 to 1000, 5% of the time.
        /// </summary>
        string[] chuoshang = { "0.95", "0.05" };
        string[] zuzhou = { "0.67", "0.33" };
        string[] zuzhou_shandan = { "0.96", "0.04" };
        string[] chuoshang_shandan = { "0.93", "0.07" };
        string[] baoji_sandan1 = { "0.1", "0.9" };
        string[] baoji_sandan2 = { "0.2", "0.8" };
        string[] baoji_sandan3 = { "0.3", "0.7" };
        /// <summary>
        /// Multiplies each forward vector to give launch velocity.
        /// </summary>
        public int speed;
        int hitIndex;
        // Start is called before the first frame update
        void Start()
        {
            // The tip must sit at child path name/tip; if it is absent, Find returns null and this
            // line throws.
            tip = transform.Find("name/tip").GetComponent<Text>();
        }
        public void CreatEvent()
        {
            // i picks the spawn point: 0 uses point1, 1 uses point2 and 2 uses point3.
            for (int i = 0; i < 3; i++)
            {
                go = BulletsPool.instance.getpoolObj();
                if (go != null)
                {
                    go.gameObject.SetActive(true);
                }
                else
                {
                    // An empty pool ends the volley.
                    break;
                }
                // Damage comes from attackcount as it is at firing time.
                go.GetComponent<boom>().attack = attackcount;

                if (i == 0)
                {
                    go.transform.rotation = point1.rotation;
                    go.transform.position = point1.position;
                    Rigidbody rig = go.GetComponent<Rigidbody>();                
                    rig.velocity = point1.forward * speed;
                }
                if (i == 1)
                {
                    go.transform.rotation = point2.rotation;
                    go.transform.position = point2.position;
                    Rigidbody rig = go.GetComponent<Rigidbody>();
                    rig.velocity = point2.forward * speed;
                }
                if (i == 2)
                {
                    go.transform.rotation = point3.rotation;
                    go.transform.position = point3.position;
                    Rigidbody rig = go.GetComponent<Rigidbody>();
                    rig.velocity = point3.forward * speed;
                }
            }
        }
        public void Creatshouboom()
        {
            GameObject gos = BulletsPool.instance.getpoolObj();

            // With an empty pool nothing is fired.
            if (gos != null)
            {
                gos.transform.position = transform.position;
                gos.GetComponent<boom>().dir = transform.forward;
                gos.GetComponent<boom>().attack = 20;
                gos.transform.rotation = transform.rotation;
                gos.gameObject.SetActive(true);
                Rigidbody rig = gos.GetComponent<Rigidbody>();
                rig.velocity = transform.forward * speed;
            }
        }

        void AttackItem(attacktype attack)
        {
            switch (attack)
            {
                case attacktype.zhuoshang:
                    break;
                case attacktype.baoji:
                    break;
                case attacktype.bingdong:
                    break;
                case attacktype.zhuzhou:
                    break;
                default:
                    break;
            }
        }
        /// <summary>
        /// Same weighted draw as sceneceManager.hitRate, except that a new System.Random is made on
        /// each call. Weights are scaled by 1000 and summed, and the draw from 1 to 1000 picks the
        /// index whose cumulative interval (lower, upper] contains it.
        /// </summary>
        public static int hitRate(System.String[] rate)
        {
            int denominator = 1000; // 分母数，probabilityList中概率数归一，按best case分母数为1000
            System.Random ram = new System.Random(); // 随机数
            int sum = 0; // 相对概率列表概率数之和
            int probabilityNumerator;
            int[] probabilityList = new int[rate.Length];
            for (int i = 0; i < rate.Length; i++)
            {
                // The invariant culture makes 0.95 parse the same on every device.
                probabilityNumerator = (int)(float.Parse(rate[i], System.Globalization.CultureInfo.InvariantCulture) * denominator);
                probabilityList[i] = probabilityNumerator;
                sum += probabilityNumerator;
            }
            int randPosition;
            randPosition = 1 + ram.Next(denominator);// 可以是denominator，但是我感觉人们习惯从1开始，万一真能抽中0号item，用户没法接受
            float upper = 0;
            float lower = 0;
            for (int i = 0; i < probabilityList.Length; i++)
            {
                lower = upper;
                upper += ((float)probabilityList[i] / sum) * denominator; // 概率转为百分比，计算每个需要的概率区间值，并存储
                if (i + 1 >= probabilityList.Length)
                {
                    // Forces the last bound to 1000 so rounding cannot leave a draw unmatched.
                    upper = denominator;
                }
                if (lower < randPosition && randPosition <= upper)
                { // rand数在区间内则获取对应的result中的值
                    return i;
                }
            }
            return 0;
        }

        private void OnTriggerEnter(Collider other)
        {
            // The tag check limits the tip to the player; OnTriggerExit hides it again.
            if(other.gameObject.tag == "Player")
            {
                tip.gameObject.SetActive(true);
            }
        }

        private void OnTriggerExit(Collider other)
        {
            if (other.gameObject.tag == "Player")
            {
                tip.gameObject.SetActive(false);
            }
        }
    }
}
