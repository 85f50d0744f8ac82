using UnityEngine;

public class PurchaseSuccessfullEventListner : MonoBehaviour
{

    public UILabel lbl;
    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

    }

    public void OnClickCross()
    {
        // Closing always goes to level selection, wherever the purchase started, and then removes
        // the dialog.
        GameManager.Instance.ChangeState(GameManager.GameState.LEVELSELECTIONMENU);
        Destroy(gameObject);
    }
}
