// Stands in for the ad network and the coupon service, which can't be had here. No ad is ever
// ready, and with no coupon data the shop answers unpaid; only a test's own call sets that data.
public class TapDaqManager
{
    public class Enjoy
    {
        public float unusedCoupons;
        public int enjoyId;
        public int isActivate;
    }

    public static TapDaqManager inst = new TapDaqManager();

    public Enjoy enjoy = new Enjoy();
    /// <summary>
    /// Coupons one pickup gives.
    /// </summary>
    public int get_coupons = 1;
    public bool hasGetEnjoyData;
    public bool isChi;

    public bool CanWatchVideoForFreeCredits()
    {
        return false;
    }

    public void PrepareToShowRewardedVideo() { }
    public void PrepareToShowRewardedVideoCapped() { }
    public void PrepareToShowRewardedVideoMerchantItem() { }

    /// <summary>
    /// Spends the price of diamond shop item i (1-based) in coupons and credits its diamonds.
    /// </summary>
    public void buyGameItemUseCoupons(int i)
    {
        PlayfabManager.ShopEntry item = PlayfabManager.titleData.diamondShop[i - 1];
        enjoy.unusedCoupons -= item.price;
        DataManager.player.diamond += int.Parse(item.desc);
    }
}
