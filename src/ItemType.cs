/// <summary>
/// 道具类型: the buffs that PlayerHealth.item applies.
/// </summary>
public enum ItemType
{
    defult,
    AttackCount,
    AttackCount15,
    AttackCount30,
    AttackCount60,
    Addlife,
    Addlife15,
    Addlife30,
    Addlife60,
    life15,
    life30,
    life60,
    MoveSpeed,
    MoveSpeed15,
    MoveSpeed30,
    MoveSpeed60,
    texiao,
    texiao15,
    texiao30,
    texiao60,
    shootstrike,
    shootstrike15,
    shootstrike30,
    shootstrike60,
    tanshe,
    tanshe15,
    tanshe30,
    tanshe60,
    baoji,
    jinenglengque,
    jinenglengque15,
    jinenglengque30,
    jinenglengque60
}
