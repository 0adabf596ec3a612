using UnityEngine;

/// <summary>
/// Has no behaviour yet; Start is empty.
/// </summary>
public class OntriggerPlayer : MonoBehaviour
{
    void Start()
    {
    }
}
