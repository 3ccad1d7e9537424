/*
 * On hover, calls Main's after-ting tip and same-tile highlight; on exit, calls TingPaiTipBind and
 * restores tile colors.
 */
using UnityEngine;

public class TingPaiAction : MonoBehaviour {
    private Main MainHand;
	// Use this for initialization
	void Start () {
        MainHand = Camera.mainCamera.GetComponent<Main>();
	
	}

    void OnMouseEnter()
    {
        MainHand.TingPaiAfterTip();

        MainHand.FindAllTheSamePai(this.gameObject);
    }
    void OnMouseExit()
    {
        MainHand.TingPaiTipBind();
        MainHand.ForeachRecoverColor();
    }

}
