/*
 * Drives a paged leaderboard panel. tocken opens it and requests the first page, and an upward
 * drag that brings a page-boundary row into a height band requests the next page, up to five
 * pages. Each request goes through PlayfabManager with a callback that starts a coroutine. That
 * coroutine polls until PlayfabManager.rankList reaches the reported count, sorts it by position
 * and passes it to that page's builder. Five bool flags, cleared in order as pages are built,
 * choose the next page, and touchScreen blocks new requests during a load. The player's own row is
 * fetched two seconds after opening, and ClearItem tears everything down.
 */
using CompleteProject;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

namespace CompleteProject
{
    public class panelRank : MonoBehaviour
    {
        /// <summary>
        /// Busy flag. gettext sets it when it starts a page request, and the result coroutines and
        /// ClearItem clear it, so OnGUI cannot fire a second request while one page is loading.
        /// </summary>
        public bool touchScreen;
        public GameObject loginCircle;
        public GameObject listItem;
        public Transform grid;
        public GameObject levelfar;
        public Text level;
        public Text names;
        public Text bigstate;
        public Text smallstate;
        public Sprite waite;
        public Sprite green;
        public Sprite blue;
        public Sprite zi;
        public Sprite yellow;
        public Sprite gun_b;
        public Sprite gun_s;
        public Sprite gun_l;
        /// <summary>
        /// Gun sprites read by item. The array needs at least 15 entries, because ids up to 14 read
        /// indexes up to 14.
        /// </summary>
        public Sprite[] gunsUI;
        public int ListItemID;
        public GameObject gunsImage;
        public Transform pos;
        /// <summary>
        /// Every leaderboard row created so far, in creation order. With full pages of 20 its Count
        /// runs 20, 40, 60, 80, 100, and OnGUI compares against exactly these counts and their
        /// boundary rows.
        /// </summary>
        public List<Transform> listitem = new List<Transform>();
        /// <summary>
        /// Pointer positions of the previous and current GUI event. After each drag first is moved
        /// to second, so each comparison covers only the latest step.
        /// </summary>
        private Vector2 first = Vector2.zero;
        private Vector2 second = Vector2.zero;
        /// <summary>
        /// Which page boundary OnGUI watches next. It starts at 1, goes up by one after each
        /// triggered request, and ClearItem sets it back to 1.
        /// </summary>
        public int timer = 1;
        /// <summary>
        /// tocken disables the colliders on these objects while the panel is open, and ClearItem
        /// re-enables them.
        /// </summary>
        public GameObject p1;
        public GameObject p2;
        public GameObject p3;
        public GameObject fire;
        public Button btn;
        /// <summary>
        /// Page chain. paihangTest requests the page of the first flag still true, and only that
        /// page's builder clears it, so isonelist, istwolist, idthreelist, isfourlist and isfive
        /// are cleared strictly in that order.
        /// </summary>
        public bool isonelist = true;
        public bool istwolist = true;
        public bool idthreelist = true;
        public bool isfourlist = true;
        public bool isfive = true;
        // Use this for initialization
        private void Awake()
        {
            // The close button runs ClearItem, which undoes everything tocken and the page loads
            // set up.
            btn.onClick.AddListener(ClearItem);
        }
        private void OnGUI()
        {
            if (Event.current.type == EventType.MouseDown)
            {
                // Records where a press starts, as the reference point for the first drag
                // comparison.
                first = Event.current.mousePosition;
            }

            if (Event.current.type == EventType.MouseUp)
            {
            }
            //滑动开始
            if (Event.current.type == EventType.MouseDrag)
            {
                second = Event.current.mousePosition;

                // GUI coordinates grow downward, so a smaller y means the pointer moved up on
                // screen; that is the only direction that can request another page.
                if (second.y < first.y)
                {
                    if (!touchScreen)
                    {
                        // At least one full page of 20 rows must exist, which also keeps
                        // listitem[9] in range.
                        if (listitem.Count >= 10 * 2)
                        {
                            // && binds tighter than ||, so each group pairs a row count, a
                            // boundary row and a timer value. Example: with 20 rows and timer 1,
                            // row 9 must have world y between 1 and 3. After page two arrives (40
                            // rows, timer 2), row 29 is watched instead. The groups for timers 4
                            // and 5 check only y > 1, and every group except the first needs an
                            // exact row count.
                            if (listitem[9].position.y > 1 && listitem[9].position.y < 3 && timer == 1 || (listitem.Count == 10 * 4 && listitem[10 * 3 - 1].position.y > 1 && listitem[10 * 3 - 1].position.y < 3 && timer == 2) || (listitem.Count == 10 * 6 && listitem[10 * 5 - 1].position.y > 1 && listitem[10 * 5 - 1].position.y < 3 && timer == 3) || ( listitem.Count == 10 * 8 && listitem[10 * 7 - 1].position.y > 1 && timer == 4 ) || ( listitem.Count == 10 * 10 && listitem[10 * 9 - 1].position.y > 1 && timer == 5 ) )
                            {
                                gettext();
                                // The timer advances even when gettext does nothing because isfive
                                // is already false.
                                timer++;
                            }
                        }
                    }
                }
                first = second;
            }
        }
        /// <summary>
        /// Opens the panel and requests the first page. Invoke finds paihangAroudTest by its name
        /// string, so that method name must stay as written.
        /// </summary>
        public void tocken()
        {
            gameObject.SetActive(true);
            paihangTest();
            Invoke("paihangAroudTest", 2f);
            // These colliders stay off until ClearItem turns them back on.
            p1.GetComponent<CapsuleCollider>().enabled = false;
            p2.GetComponent<CapsuleCollider>().enabled = false;
            p3.GetComponent<CapsuleCollider>().enabled = false;
            fire.GetComponent<BoxCollider>().enabled = false;
        }
        /// <summary>
        /// Called only from OnGUI. It marks the panel busy right after the request, so further drag
        /// events during the same load do nothing.
        /// </summary>
        private void gettext()
        {
            // Once the last page is built isfive is false, until ClearItem resets it.
            if (isfive != false)
            {
                paihangTest();
                touchScreen = true;
            }

        }
        /// <summary>
        /// 获取排行榜
        /// </summary>
        public void paihangTest()
        {

            // Every branch re-tests the earlier flags, but because the flags clear in order, only
            // the first true one matters. isonelist passes 0, istwolist 20, idthreelist 40,
            // isfourlist 60 and isfive 80 as the second argument. When all five are false, no
            // request is made.
            if (isonelist == true)
            {
                PlayfabManager.getLeaderboard((rankcount) =>
                {
                    StartCoroutine(checkResult(rankcount));
                }, 0);
            }
            else if (isonelist == false && istwolist == true)
            {
                PlayfabManager.getLeaderboard((rankcount) =>
                {
                    StartCoroutine(checkResultone(rankcount));
                }, 20);
            }
            else if (isonelist == false && istwolist == false && idthreelist == true)
            {
                PlayfabManager.getLeaderboard((rankcount) =>
                {
                    StartCoroutine(checkResultone(rankcount));
                }, 20 * 2);
            }
            else if (isonelist == false && istwolist == false && idthreelist == false && isfourlist == true)
            {
                PlayfabManager.getLeaderboard((rankcount) =>
                {
                    StartCoroutine(checkResultone(rankcount));
                }, 20 * 3);
            }
            else if (isonelist == false && istwolist == false && idthreelist == false && isfourlist == false && isfive == true)
            {
                PlayfabManager.getLeaderboard((rankcount) =>
                {
                    StartCoroutine(checkResultone(rankcount));
                }, 20 * 4);
            }


        }

        IEnumerator checkResult(int rankcount)
        {
            // Polls once per frame until rankList holds the count given to the callback, showing
            // the loading circle and hiding the player row meanwhile. If the list is already
            // complete at the first check, the loading UI is never shown.
            while (PlayfabManager.rankList.Count != rankcount)
            {
                yield return null;
                loginCircle.GetComponentInChildren<Text>().text = "数据加载中请稍等...";
                loginCircle.SetActive(true);
                levelfar.SetActive(false);
            }
            touchScreen = false;
            loginCircle.SetActive(false);
            // Sorted by ascending position so that rows are created in rank order.
            PlayfabManager.rankList.Sort((R1, R2) => { return R1.position.CompareTo(R2.position); });
            levelfar.SetActive(true);
            PlayfabManager.rankListTemp = PlayfabManager.rankList;
            // isonelist is cleared before building, so the next paihangTest call asks for the
            // second page.
            isonelist = false;
            CreatUI(rankcount);



        }
        /// <summary>
        /// 返回排行榜
        /// </summary>
        /// 
        private void CreatUI(int rankcount)
        {

            // Creates one row per entry of rankListTemp under grid. localScale is set to one after
            // parenting. ListItemID is the row's index in listitem, which is the last index
            // because the row was just added. Ranks show one-based, so position 0 is displayed as
            // 1.
            for (int a = 0; a < rankcount; a++)
            {
                if (rankcount != 0)
                {
                    GameObject newlistitem = Instantiate(listItem);
                    newlistitem.transform.SetParent(grid);
                    newlistitem.transform.localScale = Vector3.one;
                    listitem.Add(newlistitem.transform);
                    newlistitem.GetComponent<CompleteProject.listitem>().ListItemID = listitem.IndexOf(newlistitem.transform);
                    newlistitem.GetComponent<listitem>().RefreshData(PlayfabManager.rankListTemp[a].position + 1, (PlayfabManager.rankListTemp[a].name), PlayfabManager.rankListTemp[a].playfabId, PlayfabManager.rankListTemp[a].maxSceneLevel, PlayfabManager.rankListTemp[a].guns);
                }
            }

            // Emptying rankList after building lets the next page's coroutine count only the new
            // entries.
            PlayfabManager.rankList.Clear();
        }

        IEnumerator checkResultone(int rankcount)
        {
            // Uses the same polling as checkResult but shows no loading UI. The flags still
            // describe the requested page, because only the builders clear them, so the chain
            // below sends the data to the matching list and builder. The final else handles the
            // fifth page.
            while (PlayfabManager.rankList.Count != rankcount)
            {
                yield return null;
            }
            if (PlayfabManager.rankList.Count == rankcount)
            {
                PlayfabManager.rankList.Sort((R1, R2) => { return R1.position.CompareTo(R2.position); });
                if (isonelist == false && istwolist == true)

                {
                    touchScreen = false;
                    PlayfabManager.rankListTempone = PlayfabManager.rankList;
                    Creatone(rankcount);

                }
                else if (isonelist == false && istwolist == false && idthreelist == true)
                {
                    touchScreen = false;
                    PlayfabManager.rankListTemptwo = PlayfabManager.rankList;
                    CreatTwo(rankcount);
                }
                else if (isonelist == false && istwolist == false && idthreelist == false && isfourlist == true)
                {
                    touchScreen = false;
                    PlayfabManager.rankListTempthree = PlayfabManager.rankList;
                    CreatThree(rankcount);

                }
                else
                {
                    touchScreen = false;
                    PlayfabManager.rankListTempfour = PlayfabManager.rankList;
                    Creatfour(rankcount);

                }
            }
            yield return null;
        }
        /// <summary>
        /// 返回第2-5页面
        /// </summary>
        private void Creatone(int rankcount)
        {

            // Builds page two only when 1 to 20 entries arrived. Otherwise nothing is built,
            // istwolist stays true and rankList is not cleared.
            if (isonelist == false && istwolist == true && PlayfabManager.rankListTempone.Count <= 20 && PlayfabManager.rankListTempone.Count != 0)
            {
                for (int a = 0; a < rankcount; a++)
                {
                    if (rankcount != 0)
                    {
                        GameObject newlistitem = Instantiate(listItem);
                        newlistitem.transform.SetParent(grid);
                        newlistitem.transform.localScale = Vector3.one;
                        listitem.Add(newlistitem.transform);
                        newlistitem.GetComponent<CompleteProject.listitem>().ListItemID = listitem.IndexOf(newlistitem.transform);
                        newlistitem.GetComponent<listitem>().RefreshData(PlayfabManager.rankListTempone[a].position + 1, (PlayfabManager.rankListTempone[a].name), PlayfabManager.rankListTempone[a].playfabId, PlayfabManager.rankListTempone[a].maxSceneLevel, PlayfabManager.rankListTempone[a].guns);
                    }
                }
                istwolist = false;
                PlayfabManager.rankList.Clear();
            }


        }

        public void CreatTwo(int rankcount)
        {
            // Follows the same rule as Creatone, for page three, and clears idthreelist on
            // success.
            if (isonelist == false && istwolist == false && idthreelist == true && PlayfabManager.rankListTemptwo.Count <= 20 && PlayfabManager.rankListTemptwo.Count != 0)

            {
                for (int a = 0; a < rankcount; a++)
                {
                    if (rankcount != 0)
                    {
                        GameObject newlistitem = Instantiate(listItem);
                        newlistitem.transform.SetParent(grid);
                        newlistitem.transform.localScale = Vector3.one;
                        listitem.Add(newlistitem.transform);
                        newlistitem.GetComponent<CompleteProject.listitem>().ListItemID = listitem.IndexOf(newlistitem.transform);
                        newlistitem.GetComponent<listitem>().RefreshData(PlayfabManager.rankListTemptwo[a].position + 1, (PlayfabManager.rankListTemptwo[a].name), PlayfabManager.rankListTemptwo[a].playfabId, PlayfabManager.rankListTemptwo[a].maxSceneLevel, PlayfabManager.rankListTemptwo[a].guns);
                    }
                }
                idthreelist = false;
                PlayfabManager.rankList.Clear();
            }


        }

        private void CreatThree(int rankcount)
        {

            // Follows the same rule as Creatone, for page four, and clears isfourlist on success.
            if (isonelist == false && istwolist == false && idthreelist == false && isfourlist == true && PlayfabManager.rankListTempthree.Count <= 20 && PlayfabManager.rankListTempthree.Count != 0)
            {
                for (int a = 0; a < rankcount; a++)
                {
                    if (rankcount != 0)
                    {
                        GameObject newlistitem = Instantiate(listItem);
                        newlistitem.transform.SetParent(grid);
                        newlistitem.transform.localScale = Vector3.one;
                        listitem.Add(newlistitem.transform);
                        newlistitem.GetComponent<CompleteProject.listitem>().ListItemID = listitem.IndexOf(newlistitem.transform);
                        newlistitem.GetComponent<listitem>().RefreshData(PlayfabManager.rankListTempthree[a].position + 1, (PlayfabManager.rankListTempthree[a].name), PlayfabManager.rankListTempthree[a].playfabId, PlayfabManager.rankListTempthree[a].maxSceneLevel, PlayfabManager.rankListTempthree[a].guns);
                    }
                }
                isfourlist = false;
                PlayfabManager.rankList.Clear();
            }


        }

        private void Creatfour(int rankcount)
        {
            // The last page is built only when it holds exactly 20 entries. Clearing isfive stops
            // gettext from asking for it again.
            if (isonelist == false && istwolist == false && idthreelist == false && isfourlist == false && PlayfabManager.rankListTempfour.Count == 20)
            {
                for (int a = 0; a < rankcount; a++)
                {
                    if (rankcount != 0)
                    {
                        GameObject newlistitem = Instantiate(listItem);
                        newlistitem.transform.SetParent(grid);
                        newlistitem.transform.localScale = Vector3.one;
                        listitem.Add(newlistitem.transform);
                        newlistitem.GetComponent<CompleteProject.listitem>().ListItemID = listitem.IndexOf(newlistitem.transform);
                        newlistitem.GetComponent<listitem>().RefreshData(PlayfabManager.rankListTempfour[a].position + 1, (PlayfabManager.rankListTempfour[a].name), PlayfabManager.rankListTempfour[a].playfabId, PlayfabManager.rankListTempfour[a].maxSceneLevel, PlayfabManager.rankListTempfour[a].guns);
                    }
                }
                isfive = false;
                PlayfabManager.rankList.Clear();
            }

        }
        /// <summary>
        /// 获取自己名次
        /// </summary>
        /// 
        public void paihangAroudTest()
        {
            // Requests PlayfabManager.getLeaderboardAroud, and the count passed to the callback
            // drives the polling in checkResulttext.
            PlayfabManager.getLeaderboardAroud((rankcount) =>
            {
                StartCoroutine(checkResulttext(rankcount));
            });
        }
        IEnumerator checkResulttext(int rankcount)
        {
            // Polls the same way as checkResult, but on rankAroundList, with the loading circle
            // shown until the counts match.
            while (PlayfabManager.rankAroundList.Count != rankcount)
            {
                yield return null;
                loginCircle.GetComponentInChildren<Text>().text = "数据加载中请稍等...";
                loginCircle.SetActive(true);
                levelfar.SetActive(false);
            }

            Debug.Log("shuju" + PlayfabManager.rankAroundList.Count + "rankcount" + rankcount);
            levelfar.SetActive(true);
            loginCircle.SetActive(false);
            // Only the first entry of rankAroundList is shown, and its zero-based position becomes
            // a one-based rank.
            level.text = (PlayfabManager.rankAroundList[0].position + 1).ToString();
            if (PlayfabManager.rankAroundList[0].name == null)
            {
                names.text = (PlayfabManager.rankAroundList[0].playfabId).ToString();
            }
            else
            {
                names.text = (PlayfabManager.rankAroundList[0].name).ToString();
            }
            // maxSceneLevel is split into groups of five: 12 gives bigstate 2 and smallstate 2,
            // and 5 gives 1 and 0.
            bigstate.text = Mathf.Floor(PlayfabManager.rankAroundList[0].maxSceneLevel / 5).ToString();

            smallstate.text = (PlayfabManager.rankAroundList[0].maxSceneLevel % 5).ToString();
            if (PlayfabManager.rankAroundList[0].guns.Count != 0)
            {
                // Each gun id adds one icon under pos. Icons from earlier openings are removed
                // only by ClearItem.
                for (int b = 0; b < PlayfabManager.rankAroundList[0].guns.Count; b++)
                {
                    item(PlayfabManager.rankAroundList[0].guns[b]);
                }
            }
            // Waits one frame before clearing rankAroundList, so the next request starts polling
            // from an empty list.
            yield return null;
            PlayfabManager.rankAroundList.Clear();
        }
        /// <summary>
        /// Maps gun ids in three groups of five. The frame sprite cycles blue, yellow, green,
        /// waite, zi by id % 5, and the icon index follows 2, 4, 1, 0, 3 plus 5 per group. Example:
        /// id 7 gives green and gunsUI[6]. Ids outside 0 to 14 add no icon.
        /// </summary>
        private void item(int gunid)
        {
            switch (gunid)
            {
                case 0:
                    Creat(blue, gunsUI[2]);
                    break;
                case 1:
                    Creat(yellow, gunsUI[4]);
                    break;
                case 2:
                    Creat(green, gunsUI[1]);
                    break;
                case 3:
                    Creat(waite, gunsUI[0]);
                    break;
                case 4:
                    Creat(zi, gunsUI[3]);
                    break;
                case 5:
                    Creat(blue, gunsUI[7]);
                    break;
                case 6:
                    Creat(yellow, gunsUI[9]);
                    break;
                case 7:
                    Creat(green, gunsUI[6]);
                    break;
                case 8:
                    Creat(waite, gunsUI[5]);
                    break;
                case 9:
                    Creat(zi, gunsUI[8]);
                    break;
                case 10:
                    Creat(blue, gunsUI[12]);
                    break;
                case 11:
                    Creat(yellow, gunsUI[14]);
                    break;
                case 12:
                    Creat(green, gunsUI[11]);
                    break;
                case 13:
                    Creat(waite, gunsUI[10]);
                    break;
                case 14:
                    Creat(zi, gunsUI[13]);
                    break;
            }
        }

        /// <summary>
        /// Instantiates one icon under pos, putting the frame on the root's Image and the gun
        /// sprite on every direct child's Image. The prefab therefore needs an Image on the root
        /// and on each child.
        /// </summary>
        private void Creat(Sprite sh, Sprite sp)
        {
            GameObject guns = Instantiate(gunsImage);
            guns.transform.SetParent(pos);
            guns.GetComponent<Image>().sprite = sh;
            for (int a = 0; a < guns.transform.childCount; a++)
            {
                guns.transform.GetChild(a).GetComponent<Image>().sprite = sp;
            }
        }


        /// <summary>
        /// 清除物体
        /// </summary>
        public void ClearItem()
        {
            // Destroy takes effect at the end of the frame, so childCount stays fixed while these
            // loops run and indexing by a reaches every child.
            for (int a = 0; a < grid.childCount; a++)
            {
                Destroy(grid.GetChild(a).gameObject);
            }
            for (int a = 0; a < pos.childCount; a++)
            {
                Destroy(pos.GetChild(a).gameObject);
            }
            // Puts listitem, timer, touchScreen and all five flags back to the state tocken
            // expects, then hides the panel and restores the colliders.
            listitem.Clear();
            touchScreen = false;
            levelfar.SetActive(false);
            timer = 1;
            isonelist = true;
            istwolist = true;
            idthreelist = true;
            isfive = true;
            isfourlist = true;
            loginCircle.SetActive(false);
            gameObject.SetActive(false);
            p1.GetComponent<CapsuleCollider>().enabled = true;
            p2.GetComponent<CapsuleCollider>().enabled = true;
            p3.GetComponent<CapsuleCollider>().enabled = true;
            fire.GetComponent<BoxCollider>().enabled = true;
        }
    }
}
