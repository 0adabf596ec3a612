/*
 * On start, spawns the effect prefab at this object's position and rotation, optionally turns it
 * to a fixed world angle of 90 or 180 degrees around the vertical axis, and parents it to this
 * object.
 */
using UnityEngine;

/// <summary>
/// 创建隔音筒关闭效果
/// </summary>
public class creatdoor : MonoBehaviour
{
    /// <summary>
    /// 隔绝蓝筒特效
    /// </summary>
    public GameObject texiao;
    public bool isrotate;//度数90
    public bool isro;//度数180
    // Use this for initialization
    void Start()
    {
        GameObject go = GameObject.Instantiate(texiao, transform.position, transform.rotation);
        // The rotations are absolute world angles, not relative to this object. If both flags are
        // set, the 180 degree rotation is applied last and wins.
        if (isrotate)
        {
            Quaternion qu = Quaternion.Euler(0, 90, 0);
            go.transform.rotation = qu;
            go.transform.SetParent(transform);
        }
        // The effect is parented only when a flag is set; otherwise it stays at the scene root.
        if (isro)
        {
            Quaternion qu = Quaternion.Euler(0, 180, 0);
            go.transform.rotation = qu;
            go.transform.SetParent(transform);
        }

    }
}
