/*
 * Checks a name typed into inputField before saving it. The ok button runs OnValueChanged, which
 * rejects text containing any word from MainTest.instance.SentiWords, or text of 14 or more units
 * by getStringLength, and shows SensitiveWarning in both cases. An accepted name is written to
 * DataManager.rankData.name and the name Text, and the panel hides. The cancel button clears the
 * field and hides the panel.
 */
using System.Text;
using UnityEngine;
using UnityEngine.UI;
namespace CompleteProject
{
    public class setname : MonoBehaviour
    {
        public InputField inputField;
        public Button ok;
        public Button cancel;
        public Text tip;
        public Text SensitiveWarning;
        public Text name;
        void Start()
        {
            cancel.onClick.AddListener(backBtn);
            ok.onClick.AddListener(okbtn);
        }

        // Update is called once per frame
        void Update()
        {

        }
        private void okbtn()
        {
            if (OnValueChanged(inputField.text))
            {
                DataManager.rankData.name = inputField.text;
                name.text = inputField.text;
                gameObject.SetActive(false);
                
            }
           
        }
        /// <summary>
        /// 返回
        /// </summary>
        public void backBtn()
        {
            inputField.text = string.Empty;
            gameObject.SetActive(false);
        }
        /// <summary>
        /// 敏感词过滤的监听
        /// </summary>
        /// <param name="t"></param>
        public bool OnValueChanged(string t)
        {
            // Word list is reloaded on every check. A null list filters no word, and the length
            // check still applies.
            MainTest.instance.LoadTXT();
            if (MainTest.instance.SentiWords == null)
            {
                MainTest.instance.SentiWords = new System.Collections.Generic.List<string>();
            }
            foreach (string str in MainTest.instance.SentiWords)//遍历文档中读取的list
            {
                // Empty entries are skipped, because every string contains the empty string and
                // they would otherwise reject all input.
                if (t.Contains(str) && !str.Equals(string.Empty))//如果输入框中的文字 包含list中的内容就true
                {
                    SensitiveWarning.gameObject.SetActive(true);
                    return false;
                }
            }
            SensitiveWarning.gameObject.SetActive(false);
            // Example: 13 ASCII letters pass. 7 Chinese characters count 14 and fail, while 6
            // count 12 and pass.
            if (getStringLength(t) >= 7*2)//规定长度可设置
            {
                SensitiveWarning.gameObject.SetActive(true);
                return false;
            }
            return true;
        }

        /// <summary>
        /// 判断字符串长度（一个中文为两个英文或数字）
        /// </summary>
        /// <param name="str"></param>
        /// <returns></returns>
        public int getStringLength(string str)
        {
            if (str.Equals(string.Empty))
            {
                return 0;
            }
            int lenTotal = 0;
            // ASCIIEncoding writes one byte per character and replaces each non-ASCII character
            // with byte 63, which is '?'.
            ASCIIEncoding n = new ASCIIEncoding();
            byte[] bytes = n.GetBytes(str);
            //计算字节长度
            for (int i = 0; i <= bytes.Length - 1; i++)
            {
                //如果是63 也就是？ 那就是中文
                if (bytes[i] == 63)//?
                    lenTotal++;
                // Every byte counts one, and byte 63 counts one more. So "ab中" gives bytes 97, 98,
                // 63 and a length of 4, and a typed '?' also counts two.
                lenTotal++;
            }
            return lenTotal;
        }
    }
}
