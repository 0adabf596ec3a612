namespace CompleteProject
{
    /// <summary>
    /// 房间战斗状态: overattack drops the room's chest.
    /// </summary>
    public enum hub
    {
        noattack,
        attacking,
        overattack
    }
}
