/*
 * Recolors a UI graphic's mesh as a two-color effect: ModifyMesh pulls the triangle vertex stream,
 * ModifyVertices paints each full group of six vertices with topColor or bottomColor by its
 * position in the group, and the mesh is rebuilt from the edited list.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;


[AddComponentMenu("UI/Effects/Gradient")]
public class Gradient : BaseMeshEffect
{
	[SerializeField]
	private Color32 topColor = Color.white;
	[SerializeField]
	private Color32 bottomColor = Color.black;

	public override void ModifyMesh (VertexHelper vh)
	{
		if (!IsActive ())
			return;

		List<UIVertex> list = new List<UIVertex> ();
		vh.GetUIVertexStream (list);

		ModifyVertices (list);

		// The helper is cleared before the edited stream is added back, otherwise the recolored
		// triangles would be appended after the old ones.
		vh.Clear ();
		vh.AddUIVertexTriangleStream (list);
	}

	public void ModifyVertices (List<UIVertex> vertexList)
	{
		if (!IsActive ())
			return;

		int nCount = vertexList.Count;
		if (nCount > 0) 
		{
			float fMin, fMax;

			// y position of the first vertex
			fMin = vertexList [0].position.y;
			fMax = vertexList [0].position.y;

			for (int i = 1; i < nCount; i++) 
			{
				float y = vertexList [i].position.y;
				if (y > fMax) 
					fMax = y;
				else if (y < fMin) 
					fMin = y;
			}


			float height = fMax - fMin;

			// Only complete groups of six are painted, so with 14 vertices the groups start at 0
			// and 6 and vertices 12 and 13 keep their color.
			for( int i = 0;i < vertexList.Count && vertexList.Count - i >= 6; i += 6  )
			{

				ChangeColor( ref vertexList,i,topColor );
				ChangeColor( ref vertexList,i+1,topColor );
				ChangeColor( ref vertexList,i+2,bottomColor );
				ChangeColor( ref vertexList,i+3,bottomColor );
				ChangeColor( ref vertexList,i+4,bottomColor );
				ChangeColor( ref vertexList,i+5,topColor );

			}


		}
	}

	private void ChangeColor( ref List<UIVertex> verList, int index, Color color )
	{
		// UIVertex is a struct, so the element is copied out, changed and written back into the
		// list.
		UIVertex vertex = verList[index];
		vertex.color = color;
		verList[index] = vertex;
	}

}
