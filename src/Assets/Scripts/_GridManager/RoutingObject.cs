using UnityEngine;

///<summary>
///寻路节点：格子的坐标
///</summary>
public class RoutingObject : MonoBehaviour
{
    public int x;
    public int y;
}
