/*
 * Wraps a store purchase. Buy calls AppStore.Purchase in line, then calls success with the same
 * commodity id when it returns true, and failed with no arguments otherwise.
 */
using UnityEngine;

public class PurchaseManager : MonoBehaviour
{
    public PurchaseManager()
    {

    }

    /// <summary>
    /// 购买商品：交给应用商店，付款成功回调商品ID，否则回调失败
    /// </summary>
    internal void Buy(string commodityId, GameEvent<string> success, GameEvent failed)
    {
        if (AppStore.Purchase(commodityId))
        {
            success(commodityId);
        }
        else
        {
            failed();
        }
    }
}
