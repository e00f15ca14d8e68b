/*
 * Yes grants 150 coins, then has GameManager close the subscription UI.
 */
using ALSAFEN;
using UnityEngine;

public class SubscribeDialog :MonoBehaviour {

    void Start() {

    }

    public void OnYesClick() {
        GameManager.Instance.MoreCoin(150);
        GameManager.Instance.CloseSubscriptionUI();
    }

}
