using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Placeholder with no behaviour.
/// </summary>
public class panelStart : MonoBehaviour {

	// Use this for initialization
	void Start () {
	}

	// Update is called once per frame
	void Update () {
		
	}
}
