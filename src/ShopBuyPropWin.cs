/*
 * Single-item purchase dialog: refreshUI stores the item and shows it through a PropUnion, and the
 * confirm button spends silver and adds the item to the player.
 */
using UnityEngine;

public class ShopBuyPropWin : MonoBehaviour
{
    #region  私有变量.
    private PropUnion _union;
    private PropData _pp;
    #endregion

    #region  响应函数
    private void Awake()
    {
        var confirmGo = transform.Find("ConfirmBut").gameObject;
        UIEventListener.Get(confirmGo).onClick = buyProp;

        var closeGo = transform.Find("CloseBut").gameObject;
        UIEventListener.Get(closeGo).onClick = closeProp;

        var unionGo = transform.Find("Union").gameObject;
        _union =  unionGo.AddComponent<PropUnion>();
    }

    private void buyProp(GameObject go)
    {
        // Needs refreshUI to have set _pp first; on success the dialog stays open, so the same
        // item can be bought again.
        if (Charge.silverNum < _pp.price)
        {
            Helper.ToastShow("金币不足");
            return;
        }
        Charge.silverNum -= _pp.price;
        _pp.AddToPlayer();

        Helper.ToastShow("购买成功");
    }

    public void refreshUI(PropData pp)
    {
        _pp = pp;
        _union.refreshUI(pp);
    }

    private void closeProp(GameObject go)
    {
        gameObject.SetActive(false);
    }
    #endregion
}
