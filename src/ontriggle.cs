using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// A coupon pickup: adds coupons when a Player enters, shows floating text at its screen spot for
/// 1.5 seconds, then destroys itself.
/// </summary>
public class Ontriggle : MonoBehaviour
{
    public GameObject tip;
    public Transform panel;
    void Start()
    {
        // Needs this UI path in the scene, or Start throws.
        panel = GameObject.Find("UI/MenuCanvas/Panel1").transform;
    }
    void OnTriggerEnter(Collider other)
    {
        if (other.gameObject.tag == "Player")
        {
            TapDaqManager.inst.enjoy.unusedCoupons += TapDaqManager.inst.get_coupons;
            GameObject get_coupons = Instantiate(tip);
            // The world position is changed to screen pixels because the text is placed on a UI
            // panel.
            Vector2 vet1 = Camera.main.WorldToScreenPoint(this.transform.position);
            get_coupons.transform.position = vet1;
            get_coupons.transform.SetParent(panel);
            get_coupons.GetComponent<Text>().text = "畅享券+" + TapDaqManager.inst.get_coupons.ToString();
            Destroy(get_coupons, 1.5f);
            Destroy(this.gameObject);
        }
    }
}
