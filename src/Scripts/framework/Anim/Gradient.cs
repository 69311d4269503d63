/*
 * Recolours a UI graphic's mesh with a vertical gradient. ModifyMesh copies every vertex, finds
 * the lowest and highest y, and recolours each vertex through CenterColor by its relative height.
 * Nothing happens when the effect is inactive or the mesh has no vertices.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;

public class Gradient : BaseMeshEffect
{
    public Color32 topColor = Color.white, bottomColor = Color.black;
    public float center = 0.5f;
    public override void ModifyMesh(VertexHelper vh)
    {
        if (!IsActive())
        {
            return;
        }

        int count = vh.currentVertCount;
        if (count == 0)
        {
            return;
        }

        List<UIVertex> vertices = new List<UIVertex>();
        for (int i = 0; i < count; i++)
        {
            UIVertex uiVertex = new UIVertex();
            vh.PopulateUIVertex(ref uiVertex, i);
            vertices.Add(uiVertex);
        }

        // Seeding both bounds from the first vertex lets one pass find the extremes without
        // sentinel values.
        float top = vertices[0].position.y;
        float bottom = vertices[0].position.y;

        for (int i = 1; i < count; i++)
        {
            float y = vertices[i].position.y;
            if (y > top)
            {
                top = y;
            }
            else if (y < bottom)
            {
                bottom = y;
            }
        }

        float height = top - bottom;

        for (int i = 0; i < count; i++)
        {
            UIVertex uiVertex = vertices[i];

            // Normalised height: a vertex at y 30 in a span from 10 to 50 gets (30 - 10) / 40 =
            // 0.5.
            uiVertex.color = CenterColor(bottomColor, topColor, (uiVertex.position.y - bottom) / height);
            vh.SetUIVertex(uiVertex, i);
        }

    }

    /// <summary>
    /// Blends from bottom to a fixed halfway mix below `center`, and from that mix to top above it,
    /// so `center` moves the midpoint without changing its colour. Exactly 0 or 1 returns a solid
    /// colour. For example, with center 0.25 and time 0.625, the upper branch uses (0.625 - 0.25) /
    /// 0.75 = 0.5.
    /// </summary>
    Color32 CenterColor(Color32 bc, Color32 tc, float time)
    {
        if (center == 0)
        {
            return bc;
        }

        if (center == 1)
        {
            return tc;
        }
        Color32 centerColor = Color32.Lerp(bottomColor, topColor, 0.5f);
        Color32 temp = tc;
        if (time < this.center)
        {
            temp = Color32.Lerp(bottomColor, centerColor, time / center);
        }
        else
        {
            temp = Color32.Lerp(centerColor, topColor, (time - center) / (1 - center));
        }
        return temp;

    }
}
