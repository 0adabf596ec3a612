namespace CompleteProject
{
    /// <summary>
    /// 英雄类型: move is hero 1, fire hero 2, integrity hero 3.
    /// </summary>
    public enum PlasyerType
    {
        move,
        fire,
        integrity
    }
}
