/*
 * Mesh effect that recolors each vertex of a UI graphic by height, blending from bottomColor at
 * the lowest vertex to topColor at the highest. The blend replaces the graphic's own vertex
 * colors.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

namespace Libra.Unity.UI
{
    /// <summary>
    /// 头顶血条颜色
    /// </summary>
    [AddComponentMenu("UI/Effects/Gradient")]
    public class FontGradient : BaseMeshEffect
    {
        [SerializeField]
        private Color32 topColor = Color.white;

        [SerializeField]
        private Color32 bottomColor = Color.black;

        public override void ModifyMesh(VertexHelper vh)
        {
            if (!IsActive()) return;

            List<UIVertex> vertexs = new List<UIVertex>();
            vh.GetUIVertexStream(vertexs);

            int count = vertexs.Count;
            if (count <= 0) return;

            // Both bounds start at vertex 0, so a later y can't rise above the top and fall below
            // the bottom at once, and else-if is enough.
            float bottomY = vertexs[0].position.y;
            float topY = vertexs[0].position.y;
            for(int i = 1; i < count; i++)
            {
                float y = vertexs[i].position.y;
                if(y > topY)
                {
                    topY = y;
                }
                else if(y < bottomY)
                {
                    bottomY = y;
                }
            }

            List<Color32> colors = new List<Color32>();
            var uiElementHeight = topY - bottomY;
            var tempVerties = new List<UIVertex>();
            for (int i = 0; i < count; i++)
            {
                var uiVertex = vertexs[i];
                // Example: with bottomY -10 and topY 30, a vertex at y 10 gets t = 20 / 40 = 0.5,
                // halfway between the colors.
                uiVertex.color = Color32.Lerp(bottomColor, topColor, (vertexs[i].position.y - bottomY) / uiElementHeight);
                tempVerties.Add(uiVertex);
            }

            vh.Clear();
            vh.AddUIVertexTriangleStream(tempVerties);
        }
    }
}
