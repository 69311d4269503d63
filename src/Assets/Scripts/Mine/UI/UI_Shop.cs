/*
 * Gold shop that builds its rows from the parallel configs and recharge arrays, buys through the
 * PurchaseManager on the same object, and adds the bought gold to GameSave. Buy shows the loading
 * panel and blocks further purchases until the success or failure callback arrives. Each of those
 * callbacks unblocks purchases, hides the loading panel and opens a result popup. After a
 * successful purchase the gold callback from SetEvent runs once, so it must be set again to be
 * called on the next purchase.
 */
using System.Collections.Generic;
using UnityEngine;
using System;
using UnityEngine.UI;
class UI_Shop : AUIBase
{
    [Serializable]
    public class Config
    {
        public int gold;
        public int price;
        public string commodityId;
    }

    /// <summary>
    /// Indexed together with recharge: row i shows and sells configs[i], so configs needs at least
    /// as many entries as recharge.
    /// </summary>
    public Config[] configs;
    public Transform[] recharge;
    private PurchaseManager purchaseManager;
    private GameEvent onUpdateGold;
    /// <summary>
    /// Maps a product id back to its configs index so PurchaseSuccess can find how much gold to
    /// add; ids must be unique, because Dictionary.Add throws on a duplicate key during InitInfo.
    /// </summary>
    private Dictionary<string, int> goodsInfo = new Dictionary<string, int>();
    /// <summary>
    /// True from the start of a purchase until PurchaseSuccess or PurchaseFailed runs; while it is
    /// set, Buy ignores every call.
    /// </summary>
    private bool lockUI;
    private Button closeBtn;
    public bool isGameUI;
    public void SetEvent(GameEvent updateGold)
    {
        onUpdateGold = updateGold;
    }
    private void UpdateGold()
    {
        if(onUpdateGold != null)
        {
            onUpdateGold.Invoke();
            onUpdateGold = null;
        }
    }

    private void Awake()
    {
        closeBtn = transform.Find("BG/GoBack").GetComponent<Button>();
        closeBtn.onClick.AddListener(CloseUI);
        InitInfo();
    }
    private void OnEnable()
    {
        Debug.Log("IOS-123456789");
    }
    /// <summary>
    /// 初始化商品信息
    /// </summary>
    private void InitInfo()
    {
        purchaseManager = GetComponent<PurchaseManager>();

        for (int i = 0; i < recharge.Length; i++)
        {
            Text rewardNum = recharge[i].transform.Find("Reward").GetComponent<Text>();
            Text price = recharge[i].transform.Find("Price/Price").GetComponent<Text>();
            Button btn = recharge[i].transform.Find("Price").GetComponent<Button>();

            goodsInfo.Add(configs[i].commodityId,i);

            // A config with gold 100 and price 6 shows "+100" as the reward and "6" as the price.
            rewardNum.text = "+" + configs[i].gold;
            price.text = configs[i].price.ToString();
            AddOnclick(btn, i);
        }
    }

    private void AddOnclick(Button btn,int index)
    {
        // Only rows 0 to 4 get a click handler; a sixth or later row still shows its reward and
        // price, but its button does nothing.
        switch (index)
        {
            case 0:
                btn.onClick.AddListener(BuyOnclick_0);
                break;
            case 1:
                btn.onClick.AddListener(BuyOnclick_1);
                break;
            case 2:
                btn.onClick.AddListener(BuyOnclick_2);
                break;
            case 3:
                btn.onClick.AddListener(BuyOnclick_3);
                break;
            case 4:
                btn.onClick.AddListener(BuyOnclick_4);
                break;
            default:
                break;
        }
    }

    /// <summary>
    /// 购买商品
    /// </summary>
    /// <param name="commodityId"></param>
    private void Buy(string commodityId)
    {
        if (lockUI)
        {
            return;
        }
        lockUI = true;
        OpenLoading();
        // PurchaseManager reports back through PurchaseSuccess with the product id, or through
        // PurchaseFailed.
        purchaseManager.Buy(commodityId, PurchaseSuccess, PurchaseFailed);
    }

    /// <summary>
    ///  购买成功
    /// </summary>
    /// <param name="id"></param>
    private void PurchaseSuccess(string id)
    {
        lockUI = false;
        CloseLoading();

        // The id that comes back must be one of the ids in configs, or this lookup throws and no
        // gold is added.
        int index = goodsInfo[id];
        GameSave.Instance.Gold += configs[index].gold;
        UpdateGold();

        Debug.Log("购买成功");

        UIManager.Instance.GetUI("UI_PurchaseSuccess", true);
    }

    /// <summary>
    ///  购买失败
    /// </summary>
    private void PurchaseFailed()
    {
        lockUI = false;
        CloseLoading();
        UIManager.Instance.GetUI("UI_PurchaseFailed", true);
    }

    /// <summary>
    /// Each handler buys the product at the fixed configs index that AddOnclick matched to its row.
    /// </summary>
    private void BuyOnclick_0()
    {
        Buy(configs[0].commodityId);
    }

    private void BuyOnclick_1()
    {
        Buy(configs[1].commodityId);
    }

    private void BuyOnclick_2()
    {
        Buy(configs[2].commodityId);
    }

    private void BuyOnclick_3()
    {
        Buy(configs[3].commodityId);
    }

    private void BuyOnclick_4()
    {
        Buy(configs[4].commodityId);
    }
    private void OpenLoading()
    {
        UIManager.Instance.GetUI("UI_Loading", true);
    }

    private void CloseLoading()
    {
        UIManager.Instance.CloseUI("UI_Loading");
    }
    private void CloseUI()
    {
        gameObject.SetActive(false);
    }
}
