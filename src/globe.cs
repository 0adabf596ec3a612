using System.Collections.Generic;
using UnityEngine;

public class Globe
{
    public static int id=1;
    /// <summary>
    /// This maps a scene ID to its Scene. EnemyHealth.Death looks it up by the enemy's ID.
    /// </summary>
    public static Dictionary<int, Scene> hx = new Dictionary<int, Scene>();
    /// <summary>
    /// 产生场景id
    /// </summary>
    /// <returns></returns>
    public static int getID()
    {

        // The current value is returned, then incremented, so IDs start at 1 and are unique within
        // a session.
        return id++;
    }
}

/// <summary>
/// 设置场景类
/// </summary>
public class Scene
{
    //场景位置
    public Transform trans;
    //场景的层级
    public int layer;
    //场景id
    public int id = 1;
    public int enemyCount = 0;
}
