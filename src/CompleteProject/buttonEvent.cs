/*
 * Acts as the fire button. Pressing sets isshoot and the animator's "isa" flag, and releasing
 * clears both. With any of the five laser guns, the beam object under the shoot point is switched
 * on or off 0.2s after the press or release. While the button is held, Update drains the energy
 * slider by one each full second and hides the beam when it reaches zero. Releasing with empty
 * energy refills it to 10 after ten seconds.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

namespace CompleteProject
{
	/// <summary>
	/// 射击状态，属于公共部分
	/// </summary>
	public class buttonEvent : MonoBehaviour,IPointerDownHandler,IPointerUpHandler
	{
        public Transform shootPoint;
        GameObject player;
        gunmanager gun;
        public GameObject GO;

        public bool isshoot;
        public Slider j_slider;
        float t;
		// Use this for initialization
		void Start ()
		{
            player = GameObject.Find("Player");
            gun = GameObject.Find("gameRoot/gunmanager").GetComponent<gunmanager>();
            shootPoint = GameObject.Find("Player/gunpoint_j").transform;

        }
        public void OnPointerDown(PointerEventData eventData)
        {
            isshoot = true;
            player.GetComponent<Animator>().SetBool("isa", true);
            // With a laser gun, the beam starts only if there is energy left; presses with an
            // empty slider just set the shooting state.
            if ((gun.guntype == guntype.lasergun_b|| gun.guntype == guntype.lasergun_c || gun.guntype == guntype.lasergun_w || gun.guntype == guntype.lasergun_z || gun.guntype == guntype.lasergun_g)&&j_slider.value>0)
            {
                // Finds the beam by its clone name; a beam instance must already exist under the
                // shoot point or the lookup returns null.
                GO = shootPoint.transform.Find("Eff-Bullet-J-01(Clone)").gameObject;
                // The beam turns on 0.2s after press.
                Invoke("timeEvent", 0.2f);
                GO.GetComponent<shoot>().OneShot = true;
                if(j_slider.value==0)
                {
                  
                    GO.SetActive(false);
                }
                j_slider.gameObject.SetActive(true);

            }
        }
        void timeEvent()
        {
            GO.gameObject.SetActive(true);
        }
        void times()
        {
            GO.gameObject.SetActive(false);
        }
        public void OnPointerUp(PointerEventData eventData)
        {
            isshoot = false;
            player.GetComponent<Animator>().SetBool("isa", false);
            if (gun.guntype == guntype.lasergun_b || gun.guntype == guntype.lasergun_c || gun.guntype == guntype.lasergun_w || gun.guntype == guntype.lasergun_z || gun.guntype == guntype.lasergun_g)
            {
                GO = shootPoint.transform.Find("Eff-Bullet-J-01(Clone)").gameObject;
                // OneShot is cleared at once, but the beam stays visible for another 0.2s.
                Invoke("times", 0.2f);
                GO.GetComponent<shoot>().OneShot = false;
                if(j_slider.value==0)
                {
                    // The refill is scheduled only if the slider is already at zero when the
                    // button is released.
                    Invoke("waiter", 10f);
                }
            }
            // Dropping the part-second here means a new press always needs a full second before
            // the first drain.
            t = 0;
            
        }
        void waiter()
        {
            j_slider.value = 10;
        }
        public void OnPointerExit(PointerEventData eventData)
        {
            isshoot = false;
        }
 
        /// <summary>
        /// While the button is held with a laser gun, one unit of energy is drained per second; at 0
        /// the beam is hidden.
        /// </summary>
        void Update()
		{
            if (isshoot && (gun.guntype == guntype.lasergun_b || gun.guntype == guntype.lasergun_c || gun.guntype == guntype.lasergun_w || gun.guntype == guntype.lasergun_z || gun.guntype == guntype.lasergun_g))
            {
                t += Time.deltaTime;
                // t is reset to 0 rather than reduced by 1, so the leftover fraction is lost:
                // holding for 3.5s drains 3 units.
                if(t>1)
                {
                    j_slider.value--;
                    t = 0;
                    if(j_slider.value==0)
                    {
                        GO = shootPoint.transform.Find("Eff-Bullet-J-01(Clone)").gameObject;
                        GO.SetActive(false);
                    }
                }
            }         
		}
        /// <summary>
        /// 根据射击状态显示或隐藏物体
        /// </summary>
        public void shoot(GameObject go)
        {
            // Keeps go visible exactly while the button is held.
            if (isshoot)
            {
                go.gameObject.SetActive(true);
            }
            if (!isshoot)
            {
                go.gameObject.SetActive(false);
            }
        }
    }
}
