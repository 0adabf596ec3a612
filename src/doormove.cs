using UnityEngine;

/// <summary>
/// 隔离门关闭
/// </summary>
public class doormove : MonoBehaviour
{
    public GameObject target;
    public bool ismove;
	// Use this for initialization
	void Start()
	{
		
	}
	
	// Update is called once per frame
	void Update()
	{
        // A Lerp factor of 0.5 moves the door half the remaining distance each frame, so its speed
        // depends on frame rate.
        if (ismove)
        {
           gameObject.GetComponent<MeshRenderer>().enabled= true;
            transform.position = Vector3.Lerp(transform.position, target.transform.position, 0.5f);
        }
	}
}
