/*
 * When this object collides with a "point" object, it deactivates itself and spawns the corridor
 * prefab facing that point.
 */
using UnityEngine;

/// <summary>
/// 玩家飞机生成挂载在飞机身上的点后将会产生通路预制体，将飞机遮挡住。
/// </summary>
public class collisionself : MonoBehaviour
{
    public GameObject zoulang;//通路预制体

    void OnCollisionEnter(Collision other)
    {


        if (other.gameObject.tag == "point")
        {
            gameObject.SetActive(false);
            Vector3 dis = other.transform.position - transform.position;
            Vector3 dist = dis.normalized;

            // The corridor is placed 5.3 units from this object toward the point and lowered 0.5;
            // for a point 10 units straight ahead, it sits 5.3 ahead and 0.5 down.
            Vector3 ri = transform.position+ dist* 5.3f;
            GameObject a = GameObject.Instantiate(zoulang);
            a.transform.position = ri+new Vector3(0,-.5f,0);
            a.transform.forward = dis;


        }
    }

}
