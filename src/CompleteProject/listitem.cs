/*
 * Fills one leaderboard row. RefreshData writes the rank, the name (or playfabId when the name is
 * empty), and the stage split into big and small parts. It then adds one gun icon per entry in the
 * gun list and picks a cup sprite for ranks 1 to 3. Each gun id goes through item, which maps it
 * to a colour sprite and a gun sprite; Creat then instantiates gunsImage under pos with those two
 * sprites.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

namespace CompleteProject
{
    public class listitem : MonoBehaviour
    {
        public List<int> gunlist = new List<int>();
        public Image cupImage;//图标
        public Text list; //排名
        public Text ID; //名字
        public Text bigstage; //大关卡
        public Text smallstage; //小关卡
        public Text allTime; //时间
        public Sprite gold; //第一金杯
        public Sprite silver; //第二银杯
        public Sprite bronze; //第三铜杯
        public Sprite waite; //白色枪支
        public Sprite green; //绿色枪支
        public Sprite blue; //蓝色枪支
        public Sprite zi;   //紫色枪支
        public Sprite yellow; //黄色枪支
        public Sprite gun_b;//大枪支
        public Sprite gun_s;//中枪支
        public Sprite gun_l;//小枪支
        /// <summary>
        /// item indexes this from 0 to 14, so it needs at least 15 sprites.
        /// </summary>
        public Sprite[] guns;

        public GameObject gun;
        public Image gun1;
        public Image gun2;
        public Image gun3;
        public int ListItemID;

        public GameObject gunsImage;
        public Transform pos;
        /// <summary>
        /// position is the 1-based rank shown as text and also used to choose the cup.
        /// </summary>
        public void RefreshData(int position, string name, string playfabId, int maxStage, List<int> gun)
        {
            list.text = position.ToString();
            if (!string.IsNullOrEmpty(name))
            {
                ID.text = name;
            }
            else
            {
                ID.text = playfabId;
            }
            // Five small stages make one big stage. Integer division happens before Floor, so
            // maxStage 23 shows big 4 and small 3.
            bigstage.text = Mathf.Floor(maxStage/5).ToString();
            smallstage.text =(maxStage%5).ToString();

            // Icons are appended under pos and nothing here removes earlier ones, so a second call
            // on the same row adds another set.
            if (gun.Count != 0)
            {
                for (int i = 0; i < gun.Count; i++)
                {
                    item(gun[i]);
                }
            }



            switch (position)
            {
                case 1:
                    cupImage.sprite = gold;
                    break;
                case 2:
                    cupImage.sprite = silver;
                    break;
                case 3:
                    cupImage.sprite = bronze;
                    break;
                default:
                    // Ranks other than 1 to 3, including 0, hide the cup image instead of setting
                    // a sprite.
                    cupImage.gameObject.SetActive(false);
                    break;
            }
        }

        /// <summary>
        /// Ids 0 to 14 form three blocks of five. Within a block the colours run blue, yellow,
        /// green, waite, zi, and the gun sprite is guns[block*5 + k] with k = 2, 4, 1, 0, 3. For
        /// example, id 7 is block 1, third slot, giving green and guns[6]. Other ids add nothing.
        /// </summary>
        private void item(int  gunid)
        {
            switch (gunid)
            {
                case 0:
                    Creat(blue, guns[2]);
                    break;
                case 1:
                    Creat(yellow, guns[4]);
                    break;
                case 2:
                    Creat(green, guns[1]);
                    break;
                case 3:
                    Creat(waite, guns[0]);
                    break;
                case 4:
                    Creat(zi, guns[3]);
                    break;
                case 5:
                    Creat(blue, guns[7]);
                    break;
                case 6:
                    Creat(yellow, guns[9]);
                    break;
                case 7:
                    Creat(green, guns[6]);
                    break;
                case 8:
                    Creat(waite, guns[5]);
                    break;
                case 9:
                    Creat(zi, guns[8]);
                    break;
                case 10:
                    Creat(blue, guns[12]);
                    break;
                case 11:
                    Creat(yellow, guns[14]);
                    break;
                case 12:
                    Creat(green, guns[11]);
                    break;
                case 13:
                    Creat(waite, guns[10]);
                    break;
                case 14:
                    Creat(zi, guns[13]);
                    break;
            }
        }

        /// <summary>
        /// Instantiates gunsImage with no parent and then moves it under pos. The root Image gets
        /// the colour sprite and every direct child gets the gun sprite, so each child needs an
        /// Image component.
        /// </summary>
        private void Creat(Sprite one, Sprite two)
        {
            GameObject go= Instantiate(gunsImage);
            go.transform.SetParent(pos);
            go.GetComponent<Image>().sprite = one;
            for (int i = 0; i < go.transform.childCount; i++)
            {
                go.transform.GetChild(i).GetComponent<Image>().sprite = two;
            }
        }

        public void OnClickItem()
        {

        }
    }
}
