using UnityEngine;

/// <summary>
/// 大招: skill2's blast flies along dir and is gone once it is distance away from startpoint.
/// </summary>
public class bigboom : MonoBehaviour
{
    public Vector3 dir;
    public Vector3 startpoint;
    public float speed = 10f;
    public float distance = 15f;

    void Update()
    {
        transform.position = transform.position + dir.normalized * speed * Time.deltaTime;
        if (Vector3.Distance(transform.position, startpoint) >= distance)
        {
            Destroy(gameObject);
        }
    }
}
