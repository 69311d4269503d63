// Stands in for Unity's UI (UnityEngine.UI, UnityEngine.Events): Button, Text, Image, GridLayoutGroup and mesh effects.
using System;
using System.Collections.Generic;
using UnityEngine.Events;

namespace UnityEngine.Events
{
    public delegate void UnityAction();

    public class UnityEvent
    {
        readonly List<UnityAction> listeners = new List<UnityAction>();

        public void AddListener(UnityAction call) => listeners.Add(call);

        public void Invoke()
        {
            foreach (UnityAction call in listeners.ToArray())
            {
                call();
            }
        }
    }
}

namespace UnityEngine
{
    public struct UIVertex
    {
        public Vector3 position;
        public Color32 color;
    }
}

namespace UnityEngine.UI
{
    public class Graphic : MonoBehaviour
    {
        public Color color = Color.white;
        public bool raycastTarget = true;
    }

    public class Text : Graphic
    {
        public string text = "";
    }

    public class Image : Graphic
    {
        public Sprite sprite;
    }

    // Its listeners are runtime ones: a copy does not take them.
    public class Button : MonoBehaviour
    {
        readonly UnityEvent clicked = new UnityEvent();

        public UnityEvent onClick => clicked;
    }

    // Lays its active children out in rows of constraintCount cells, centred on itself.
    public class GridLayoutGroup : MonoBehaviour
    {
        public Vector2 cellSize = new Vector2(100, 100);
        public int constraintCount = 2;

        /// <summary>
        /// Unlike Unity's GridLayoutGroup, this applies no spacing, padding, start corner or child
        /// alignment, and it runs only when called.
        /// </summary>
        internal void Layout()
        {
            List<Transform> cells = transform.children.FindAll(c => c.gameObject.activeSelf);
            int n = Math.Max(1, constraintCount), rows = (cells.Count + n - 1) / n;
            for (int i = 0; i < cells.Count; i++)
            {
                int col = i % n, row = i / n;
                cells[i].localPosition = new Vector3((col - (n - 1) / 2f) * cellSize.x, ((rows - 1) / 2f - row) * cellSize.y, cells[i].localPosition.z);
                ((RectTransform)cells[i]).sizeDelta = cellSize;
            }
        }
    }

    public abstract class BaseMeshEffect : MonoBehaviour
    {
        public bool IsActive() => isActiveAndEnabled;

        public abstract void ModifyMesh(VertexHelper vh);
    }

    public class VertexHelper
    {
        readonly List<UIVertex> vertices = new List<UIVertex>();

        public int currentVertCount => vertices.Count;

        public void AddVert(UIVertex v) => vertices.Add(v);

        public void PopulateUIVertex(ref UIVertex v, int i) => v = vertices[i];

        public void SetUIVertex(UIVertex v, int i) => vertices[i] = v;
    }
}
