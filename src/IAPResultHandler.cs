/*
 * Shows a purchase result text and destroys its own object on close.
 */
using UnityEngine;

public class IAPResultHandler : MonoBehaviour {

    public UILabel msg;

	void Start () {
	
	}

    public void SetText(string text)
    {
        msg.text = text;
    }

    public void OnClickCross()
    {
        Destroy(this.gameObject);
    }
}
