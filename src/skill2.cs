using UnityEngine;

public class skill2 : MonoBehaviour
{
    public GameObject bigBOOM;
    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        
    }

    /// <summary>
    /// Spawns the big explosion at this object, facing forward; the prefab must have a bigboom
    /// component.
    /// </summary>
    public void creatBoom()
    {
       GameObject go =  Instantiate(bigBOOM);
        go.transform.position = gameObject.transform.position;
        go.GetComponent<bigboom>().dir = transform.forward;
        go.GetComponent<bigboom>().startpoint = transform.position;
    }
}
