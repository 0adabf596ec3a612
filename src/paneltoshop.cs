/*
 * Wires three buttons that switch panels. ok hides panelIsmove, healPanel and movepael and shows
 * panelzhuanshishop. back hides only panelIsmove. buttonback hides the shop and shows healPanel
 * and movepael again.
 */
using UnityEngine;
using UnityEngine.UI;

public class paneltoshop : MonoBehaviour {
    public Transform panelzhuanshishop;
    public Transform panelIsmove;

    public Button ok;
    public Button back;
    public Button buttonback;

    public Transform healPanel;
    public Transform movepael;
    // Use this for initialization
    void Start () {
		// The listeners are added in Start, so the buttons do nothing until this component has
		// started.
		ok.onClick.AddListener(okbtn);
        back.onClick.AddListener(backbtn);
        buttonback.onClick.AddListener(buttonBack);
	}

    private void okbtn()
    {
        panelIsmove.gameObject.SetActive(false);
        panelzhuanshishop.gameObject.SetActive(true);
        healPanel.gameObject.SetActive(false);
        movepael.gameObject.SetActive(false);
    }
    private void backbtn()
    {
        panelIsmove.gameObject.SetActive(false);
    }
    private void buttonBack()
    {
        panelzhuanshishop.gameObject.SetActive(false);
        healPanel.gameObject.SetActive(true);
        movepael.gameObject.SetActive(true);
    }
}
