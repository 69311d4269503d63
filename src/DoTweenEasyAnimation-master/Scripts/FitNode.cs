/*
 * On Awake, resizes the map grid, ball grid and ball to fit the map root, and publishes the most
 * recently awakened component through Instance.
 */
using UnityEngine;
using UnityEngine.UI;

public class FitNode : MonoBehaviour
{
    private static FitNode instance;
    public Image img;
    public RectTransform mapRoot;
    public RectTransform mapGrid;
    public RectTransform ballGrid;
    public RectTransform ball;
    public Vector2 ball_CellSize;
    private FitNode()
    {
    }
    public static FitNode Instance
    {
        get
        {
            return instance;
        }
    }
    private void Awake()
    {
        FitNode.instance = this;
        TransformByResolvingPower();
    }

    /// <summary>
    /// The cell is the smaller of the root's width and its height minus 50, divided by
    /// mapColumnCount, and balls take 80% of that. For example, a 900×1000 root with 9 columns
    /// gives 100-unit cells and 80-unit balls. The method is public, so it can be called again
    /// after the root changes size.
    /// </summary>
    public void TransformByResolvingPower()
    {
        float cellSize = Mathf.Min(this.mapRoot.rect.size.x, this.mapRoot.rect.size.y-50) / GameDefine.mapColumnCount;

        this.ball_CellSize = Vector2.one * cellSize*0.8f;

        this.mapGrid.GetComponent<GridLayoutGroup>().cellSize = Vector2.one * cellSize;
        this.ballGrid.GetComponent<GridLayoutGroup>().cellSize = this.ball_CellSize;
        this.ball.sizeDelta = this.ball_CellSize;
    }
}
