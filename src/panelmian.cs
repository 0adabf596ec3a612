/*
 * Lets the player open the name panel only once. The button shows panelname if it has not been
 * opened this session and the PlayerPrefs key "o" is still 0, and then stores 1. Otherwise it
 * shows tip and hides it three seconds later.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
public class panelmian : MonoBehaviour {
    public Button btn;
    public Transform panelname;
    public Text tip;
    bool isok;
    int i;
    private void Start()
    {
        btn.onClick.AddListener(chanelName);
        // The stored flag is read once at start, so later runs go straight to the tip.
        i = PlayerPrefs.GetInt("o", 0);
    }
    private void chanelName()
    {
        if (!isok&&i==0)
        {
            panelname.gameObject.SetActive(true);
            isok = true;
            PlayerPrefs.SetInt("o", 1);
        }
        else
        {
            tip.gameObject.SetActive(true);
            Invoke("stoptip",3);
        }
    }
    void stoptip()
    {
        tip.gameObject.SetActive(false);
    }
}
