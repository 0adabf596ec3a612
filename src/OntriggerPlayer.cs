using UnityEngine;
using CompleteProject;

/// <summary>
/// A buff pickup: hands its type to the Player's PlayerHealth.item when the Player touches it,
/// then is gone.
/// </summary>
public class OntriggerPlayer : MonoBehaviour
{
    public ItemType type;

    void Start()
    {
    }

    void OnTriggerEnter(Collider other)
    {
        if (other.gameObject.tag == "Player")
        {
            other.GetComponent<PlayerHealth>().item(type);
            Destroy(gameObject);
        }
    }
}
