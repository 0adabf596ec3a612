using UnityEngine;

public class shootfire : MonoBehaviour
{
    GameObject sheji;
    // Start is called before the first frame update
    void Start()
    {
        // GetComponentInChildren only accepts Component types, not GameObject, so this lookup will
        // not find a GameObject this way.
        sheji = transform.GetComponentInChildren<GameObject>();
    }

    // Update is called once per frame
    void Update()
    {
    }
    /// <summary>
    /// Shows the child effect; assumes sheji was found in Start.
    /// </summary>
    public void shoot()
    {
        sheji.SetActive(true);
    }
}
