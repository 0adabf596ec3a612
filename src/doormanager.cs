using UnityEngine;

/// <summary>
/// The class only declares empty Start and Update methods.
/// </summary>
public class doormanager : MonoBehaviour
{
	/// <summary>
    /// 大厅隔绝门
    /// </summary>
	// Use this for initialization
	void Start()
	{
		
	}
	
	// Update is called once per frame
	void Update()
	{
		
	}
}
