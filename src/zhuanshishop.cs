/*
 * Fills a five-item diamond shop from PlayfabManager.titleData.diamondShop and wires its buttons
 * for one of two modes. Start chooses the mode once from TapDaqManager.inst's enjoy data. In
 * coupon mode each button buys item 1 to 5 through buybtn; otherwise each button only shows tip.
 * Update refreshes the coupon count every frame and hides tip and buytip after three seconds each,
 * using separate timers.
 */
using UnityEngine;
using UnityEngine.UI;

public class zhuanshishop : MonoBehaviour
{
    public Text tip;
    public Text[] zhuanshiCount;
    public Text[] btnText;
    public Text[] danwei;
    public Button[] btn;
    public Text count;
    public Transform quantip;
    public Transform buytip;
    float time;
    float t;
    // Use this for initialization
    void Start()
    {
        // Assumes at least five entries in every Text and Button array and in diamondShop.
        for (int a = 0; a < 5; a++)
        {
            zhuanshiCount[a].text = PlayfabManager.titleData.diamondShop[a].desc + "钻石";
            btnText[a].text = PlayfabManager.titleData.diamondShop[a].price.ToString();

            if (TapDaqManager.inst.hasGetEnjoyData && TapDaqManager.inst.enjoy.enjoyId > 0 && TapDaqManager.inst.enjoy.isActivate == 1 && TapDaqManager.inst.isChi)//畅享
            {
                danwei[a].text = "畅享券：";
            }
            else
            {
                danwei[a].text = "￥:";
                // In cash mode the existing listeners are removed first, so the button only shows
                // tip. In coupon mode nothing is removed before the buybtn listeners are added.
                btn[a].onClick.RemoveAllListeners();
                btn[a].onClick.AddListener(buttonEVENT);
            }
        }

        if (TapDaqManager.inst.hasGetEnjoyData && TapDaqManager.inst.enjoy.enjoyId > 0 && TapDaqManager.inst.enjoy.isActivate == 1 && TapDaqManager.inst.isChi)
        {
            quantip.gameObject.SetActive(true);
            // Button n passes n + 1, and buybtn subtracts one to index diamondShop, so btn[0] buys
            // diamondShop[0].
            btn[0].onClick.AddListener(() => { buybtn(1); });
            btn[1].onClick.AddListener(() => { buybtn(2); });
            btn[2].onClick.AddListener(() => { buybtn(3); });
            btn[3].onClick.AddListener(() => { buybtn(4); });
            btn[4].onClick.AddListener(() => { buybtn(5); });
        }
        else
        {
            quantip.gameObject.SetActive(false);
        }
        count.text = TapDaqManager.inst.enjoy.unusedCoupons.ToString();
    }
    /// <summary>
    /// 用畅享券购买
    /// </summary>
    /// <param name="i"></param>
    void buybtn(int i)
    {
        // The coupon balance must cover the item's price. After a purchase, count is refreshed
        // from TapDaqManager.inst.enjoy.
        if (TapDaqManager.inst.enjoy.unusedCoupons >= PlayfabManager.titleData.diamondShop[i - 1].price)
        {
            TapDaqManager.inst.buyGameItemUseCoupons(i);
            count.text = TapDaqManager.inst.enjoy.unusedCoupons.ToString();

        }
        else
        {
            buytip.gameObject.SetActive(true);
        }

    }

    // Update is called once per frame
    void Update()
    {
        // Formatted with two decimals every frame, which overrides the plain text set in Start and
        // buybtn.
        count.text = TapDaqManager.inst.enjoy.unusedCoupons.ToString("f2");
        if (tip.gameObject.activeSelf)
        {
            // Each tip keeps its own visible-time counter, which resets to zero when the tip hides
            // after 3 seconds.
            time = time + Time.deltaTime;
            if (time >= 3)
            {
                tip.gameObject.SetActive(false);
                time = 0;
            }
        }
        if (buytip.gameObject.activeSelf)
        {
            t = t + Time.deltaTime;
            if (t >= 3)
            {
                buytip.gameObject.SetActive(false);
                t = 0;
            }
        }
    }
    public void buttonEVENT()
    {
        tip.gameObject.SetActive(true);
    }
    void stopTip()
    {

    }

}
