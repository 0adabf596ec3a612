namespace CompleteProject
{
    /// <summary>
    /// 攻击特效: burn, critical, freeze, curse.
    /// </summary>
    public enum attacktype
    {
        zhuoshang,
        baoji,
        bingdong,
        zhuzhou
    }
}
