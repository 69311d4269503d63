/*
 * Breadth-first search over the four neighbours, stepping only onto cells the map holds, so the
 * route found is a shortest one in steps. A predecessor dictionary marks visited cells and is
 * walked back from the end to fill a shared route list, which GetRoute returns until the next
 * search clears it.
 */
using System.Collections.Generic;

///<summary>
///寻路：在空格子上按上下左右广度优先查找路径
///</summary>
public class Routing
{
    private static Routing instance = new Routing();
    //找到的路径：不含起点，含终点
    private List<RoutingObject> route = new List<RoutingObject>();
    private static readonly int[] dx = { 1, -1, 0, 0 };
    private static readonly int[] dy = { 0, 0, 1, -1 };

    public static Routing Instance
    {
        get { return instance; }
    }

    ///<summary>
    ///是否能从起点走到终点，map中空格子不为null
    ///</summary>
    public bool IsRouting(RoutingObject start, RoutingObject end, RoutingObject[,] map)
    {
        route.Clear();
        Dictionary<RoutingObject, RoutingObject> from = new Dictionary<RoutingObject, RoutingObject>();
        Queue<RoutingObject> queue = new Queue<RoutingObject>();
        // The start is seeded directly, so it need not be in the map.
        from[start] = null;
        queue.Enqueue(start);
        while (queue.Count > 0)
        {
            RoutingObject current = queue.Dequeue();
            if (current == end)
            {
                //从终点倒推回起点
                for (; current != start; current = from[current])
                {
                    route.Insert(0, current);
                }
                return true;
            }
            for (int i = 0; i < 4; i++)
            {
                int x = current.x + dx[i];
                int y = current.y + dy[i];
                if (x >= 0 && y >= 0 && x < map.GetLength(0) && y < map.GetLength(1)
                    && map[x, y] != null && !from.ContainsKey(map[x, y]))
                {
                    from[map[x, y]] = current;
                    queue.Enqueue(map[x, y]);
                }
            }
        }
        return false;
    }

    public List<RoutingObject> GetRoute()
    {
        return route;
    }
}
