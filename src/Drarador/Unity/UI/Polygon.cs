/*
 * UI graphic that fills a shape from vertexList as a run of triangles, each vertex scaled toward
 * the local origin by its percentList entry.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

namespace Drarador.Unity.UI
{
    [AddComponentMenu("UI/Polygon")]
    public class Polygon: Graphic
    {
        public List<Vector2> vertexList;
        [Range(0, 1)]
        public List<float> percentList;

        protected override void OnPopulateMesh(VertexHelper vh)
        {
            base.OnPopulateMesh(vh);

            List<UIVertex> list = new List<UIVertex>();

            int i, l = vertexList.Count - 2, j;
            // Triangle i uses vertices i, i+1 and i+2: four vertices give (0,1,2) and (1,2,3), and
            // fewer than three give an empty mesh.
            for (i = 0; i < l; i++)
            {
                for (j = 0; j < 3; j++)
                {
                    int index = i + j;
                    UIVertex vertex = default(UIVertex);
                    // Missing percentages default to 1, leaving the vertex unscaled.
                    float percent = index < percentList.Count ? percentList[index] : 1f;
                    vertex.position = new Vector3(vertexList[index].x * percent, vertexList[index].y * percent, 0);

                    vertex.color = color;

                    list.Add(vertex);
                }
            }

            vh.Clear();
            vh.AddUIVertexTriangleStream(list);
        }
    }
}
