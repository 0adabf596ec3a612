namespace CompleteProject
{
    /// <summary>
    /// 枪械类型: the value is the id stored in DataManager.player.gunsId.
    /// </summary>
    public enum guntype
    {
        buGun_b = 0,
        buGun_c = 1,
        buGun_g = 2,
        buGun_w = 3,
        buGun_z = 4,
        lasergun_b = 10,
        lasergun_c = 11,
        lasergun_g = 12,
        lasergun_w = 13,
        lasergun_z = 14
    }
}
