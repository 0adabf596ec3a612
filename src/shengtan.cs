/*
 * Drops one random buff prefab beside the first Player to enter the trigger, offset by (1, 0, 1);
 * isplay stops any later drop.
 */
using UnityEngine;

public class shengtan : MonoBehaviour
{
    public GameObject[] buff;
    bool isplay;
    void OnTriggerEnter(Collider other)
    {
        if(other.gameObject.tag == "Player")
        {
            if (!isplay)
            {
                int num = Random.Range(0, buff.Length);
                Instantiate(buff[num], other.gameObject.transform.position + new Vector3(1, 0, 1), transform.rotation);
                isplay = true;
            }           
        }
    }
}
