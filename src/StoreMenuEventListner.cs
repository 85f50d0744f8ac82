/*
 * Runs the coin store screen. Start fills five package rows with fixed price and coin-count text,
 * from the smallest pack at index 0 to the largest at index 4. Update rewrites the coin total
 * every frame, so purchases show without a refresh call. BackBtn destroys the store and returns to
 * the state recorded before it.
 */
using UnityEngine;
using System;




/// <summary>
/// Serializable so that each package row's two labels can be assigned in the inspector as elements
/// of arrayOfCoins.
/// </summary>
[Serializable]
public class CoinsDetail {

    public UILabel PackageCoinslbl;
    public UILabel packageAmountlbl;
}
public class StoreMenuEventListner : MonoBehaviour {
    public CoinsDetail[] arrayOfCoins;
    public UILabel coinslbl;
    void Start() {

        coinslbl.text = UserPrefs.totalCoins.ToString();
        // arrayOfCoins must hold at least five entries, or these index lookups throw.
        arrayOfCoins[4].packageAmountlbl.GetComponent<UILabel>().text = "$19.99";
        arrayOfCoins[4].PackageCoinslbl.GetComponent<UILabel>().text = "300,000";
        arrayOfCoins[3].packageAmountlbl.GetComponent<UILabel>().text = "$9.99";
        arrayOfCoins[3].PackageCoinslbl.GetComponent<UILabel>().text = "125,000";
        arrayOfCoins[2].packageAmountlbl.GetComponent<UILabel>().text = "$4.99";
        arrayOfCoins[2].PackageCoinslbl.GetComponent<UILabel>().text = "50,000";
        arrayOfCoins[1].packageAmountlbl.GetComponent<UILabel>().text = "$1.99";
        arrayOfCoins[1].PackageCoinslbl.GetComponent<UILabel>().text = "20,000";
        arrayOfCoins[0].packageAmountlbl.GetComponent<UILabel>().text = "$0.99";
        arrayOfCoins[0].PackageCoinslbl.GetComponent<UILabel>().text = "5,000";
    }

    void OnDestroy() {
    }

    public void BackBtn() {

        Destroy(gameObject);
        Resources.UnloadUnusedAssets();
        SingeltonBase<GameManager>.Instance.ChangeState(GameManager.SoundState.BUTTONCLICKSOUND, SingeltonBase<GameManager>.Instance.GetPreviousGameState());
    }

    void Update() {
        coinslbl.text = UserPrefs.totalCoins.ToString();
    }

    public void updateCoions() {
        coinslbl.text = UserPrefs.totalCoins.ToString();
    }
}
