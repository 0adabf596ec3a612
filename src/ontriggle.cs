/*
 * On contact with the Player, adds the manager's get_coupons to unusedCoupons and shows a copy of
 * tip with that amount at the pickup's screen position under Panel1. The copy is destroyed after
 * 1.5 seconds, and the pickup is destroyed at once.
 */
using UnityEngine;
using UnityEngine.UI;

public class Ontriggle : MonoBehaviour
{
    public GameObject tip;
    public Transform panel;
    void Start()
    {
        panel = GameObject.Find("UI/MenuCanvas/Panel1").transform;
    }
    void OnTriggerEnter(Collider other)
    {
        if (other.gameObject.tag == "Player")
        {
            TapDaqManager.inst.enjoy.unusedCoupons += TapDaqManager.inst.get_coupons;
            GameObject couponTip = Instantiate(tip);
            Vector2 screenPoint = Camera.main.WorldToScreenPoint(this.transform.position);
            couponTip.transform.position = screenPoint;
            couponTip.transform.SetParent(panel);
            couponTip.GetComponent<Text>().text = "畅享券+" + TapDaqManager.inst.get_coupons.ToString();
            Destroy(couponTip, 1.5f);
            Destroy(this.gameObject);
        }
    }
}
