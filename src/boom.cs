using UnityEngine;

public class boom : MonoBehaviour
{
    public Vector3 dir;
    public GameObject texiao;

    public int attack;

   public int speed;
    bool isopen = true;
    // Start is called before the first frame update
    void Start()
    {   
    }

    /// <summary>
    /// Schedules a five-second auto-hide once per activation; isopen is reset when the timer
    /// fires or a hit cancels it, so a second Invoke is never queued.
    /// </summary>
    void FixedUpdate()
    {

        if (gameObject.activeSelf)
        {
            if (isopen)
            {
                Invoke("move",5);
                isopen = false;
            }  
        }
    }
    /// <summary>
    /// Returns the projectile to the pool by disabling it, not destroying it.
    /// </summary>
    private void move()
    {
        gameObject.SetActive(false);
        isopen = true;
    }

    void OnCollisionEnter(Collision other)
    {
    }
    /// <summary>
    /// On hitting an enemy, wall or fragment, spawns an effect that lasts one second and
    /// deactivates the projectile. A fragment matches both checks, so it spawns two effects. The
    /// pending auto-hide is cancelled, so a reused projectile gets its own five seconds.
    /// </summary>
    void OnTriggerEnter(Collider other)
    {
        if(other.gameObject.tag == "enemy" || other.gameObject.tag == "wall" || other.gameObject.tag == "fragment")
        {
            GameObject texiao1 = Instantiate(texiao, gameObject.transform.position, other.transform.rotation);
            Destroy(texiao1, 1);
            gameObject.SetActive(false);
            CancelInvoke("move");
            isopen = true;
        }
        if (other.gameObject.tag == "fragment")
        {
            GameObject texiao2 = Instantiate(texiao, gameObject.transform.position, other.transform.rotation);
            Destroy(texiao2, 1);
            gameObject.SetActive(false);
        }
    }
}
