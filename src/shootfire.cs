using UnityEngine;

public class shootfire : MonoBehaviour
{
    GameObject sheji;
    // Start is called before the first frame update
    void Start()
    {
        sheji = transform.GetChild(0).gameObject;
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
