/*
 * Purchase confirmation popup that hides itself when the Close button under BG/Root is pressed.
 */
using UnityEngine;
using UnityEngine.UI;
class UI_PurchaseSuccess : AUIBase
{
    private Button closeBtn;
    private void Awake()
    {
        closeBtn = transform.Find("BG/Root/Close").GetComponent<Button>();
        closeBtn.onClick.AddListener(CloseUI);
    }

    private void CloseUI()
    {
        gameObject.SetActive(false);
    }
}
