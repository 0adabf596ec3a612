/// <summary>
/// 英雄属性: one hero's stats and level, kept in DataManager.player.plays_level.
/// </summary>
public class playerAttribute
{
    public int hp = 100;
    public int attack = 10;
    public float speed = 5f;
    public int skillLevel = 1;
}
