/*
 * On Awake, sizes page1's grid cells to a fifth of the page's shorter side, so a 600×800 page
 * gives 120-unit cells. It also publishes the most recently awakened component through Instance.
 */
using UnityEngine;
using UnityEngine.UI;

public class FitCheckpoint : MonoBehaviour
{
    private static FitCheckpoint instance;
    public RectTransform page;
    public Transform page1;
    public Transform page2;
    public Transform PageSpot;
    private FitCheckpoint()
    {
    }
    public static FitCheckpoint Instance
    {
        get
        {
            return instance;
        }
    }
    private void Awake()
    {
        FitCheckpoint.instance = this;

        float cellSize = Mathf.Min(this.page.rect.size.x, this.page.rect.size.y)/5;
        this.page1.GetComponent<GridLayoutGroup>().cellSize = Vector2.one * cellSize;
    }
}
