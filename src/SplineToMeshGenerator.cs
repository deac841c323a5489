/*
 * Builds a filled 2D ground strip from a spline. It samples the curve, pairs each sample with a
 * point at a flat base height, and triangulates neighbouring pairs into quads. GenerateMesh also
 * fits an edge collider to the curve's top edge, colours the vertices and reports the width to a
 * SceneryElement on the same object. It then regenerates any listed sub-meshes. Every call clears
 * the old point list and makes a new Mesh.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Linq;

[RequireComponent (typeof(MeshFilter))]
[RequireComponent (typeof(MeshRenderer))]
[RequireComponent (typeof(EdgeCollider2D))]
public class SplineToMeshGenerator : MonoBehaviour {

	/// <summary>
	/// Must be at least 2, because sample positions are divided by samples minus one.
	/// </summary>
	public int samples = 40;
	/// <summary>
	/// Fixed local y of the bottom edge, or, with yBaseIsOffset, how far below the lowest control
	/// point that edge lies.
	/// </summary>
	public float yBase = 15f;
	public Color color;
	public bool yBaseIsOffset;
	/// <summary>
	/// When set, UVs are local distances from the bottom-left corner instead of 0 to 1.
	/// </summary>
	public bool uvProportional;
	public List<Vector3> points = new List<Vector3>();
	public BezierSpline spline;
	public SplineToMeshGenerator[] subMeshes;

	public Mesh mesh;

	public void GenerateMesh() {

		points.Clear();
		List<Vector3> splineControlPoints = new List<Vector3>();

		// Generate points from spline control points.
		for (int i = 0; i < spline.controlPointCount; i+=3) {
			splineControlPoints.Add(transform.InverseTransformPoint(spline.GetControlPoint(i)));
		}

		// Sort control points by x and find the biggest and the smallest ones in the spline
		splineControlPoints.Sort((Vector3 x, Vector3 y) => x.x.CompareTo(y.x));
		float xmin = splineControlPoints.First().x;
		float xmax = splineControlPoints.Last().x;
		// Sort control points by y and find the smallest and the biggest ones
		splineControlPoints.Sort((Vector3 x, Vector3 y) => x.y.CompareTo(y.y));
		float ymin = splineControlPoints.First().y;
		float ymax = splineControlPoints.Last().y;

		// Generate points from control points and intermediate points
		List<Vector3> colliderPoints = new List<Vector3>();
		for (int i = 0; i < samples; i++) {
			// Runs from 0 to 1 inclusive; samples = 40 gives 0, 1/39, ... 1.
			float x = i / (samples - 1f);
			
			Vector3 splineControlPoint = transform.InverseTransformPoint(spline.GetPoint(x)); 
			float ymiddle = yBase;
			// The sign of yBase is ignored here; with ymin = 2 and yBase = 15, the bottom sits at
			// -13.
			if (yBaseIsOffset) ymiddle = ymin - Mathf.Abs(yBase);
			Vector3 splineControlPointAux = new Vector3(splineControlPoint.x, ymiddle, 0);

			// Vertices alternate: even indices are bottom points, odd indices are curve points
			// directly above them.
			points.Add(splineControlPointAux);
			points.Add(splineControlPoint);

			colliderPoints.Add(splineControlPoint);
		}

		mesh = new Mesh();
		mesh.name = "ProceduralMesh";

		this.GetComponent<MeshFilter>().mesh = this.mesh;

		Vector3[] vertices = points.ToArray();
		mesh.vertices = vertices;
		
		Vector2[] uvs = new Vector2[points.Count];
		for (int i = 0; i < uvs.Length; i++) {
			// u goes from 0 at xmin to 1 at xmax; v is 0 on the bottom row and 1 on the curve row.
			float x = (points[i].x - xmin) / (xmax - xmin);
			float y = i % 2 == 0 ? 0f : 1f;
			if (uvProportional) {
				x = points[i].x - xmin;
				float ymiddle = yBaseIsOffset ? ymin - Mathf.Abs(yBase) : yBase;
				y = points[i].y - ymiddle;
			}
			uvs[i] = new Vector2(x, y);
		}
		mesh.uv = uvs;
		
		// One quad per neighbouring column pair; 40 samples give 80 points and 234 indices, which
		// is 39 quads.
		int[] triangles = new int[(points.Count / 2 * 6) - 6];  // two extra triangles, first and last triangles only need two points
		
		for (int i = 0; i < triangles.Length; i+=6) {
			// j is the bottom vertex of a column; the quad uses j and j+1 with the next column's
			// j+2 and j+3.
			int j = i / 6 * 2;  // new vertices are reused
			triangles[i] = j;
			triangles[i+1] = j+1;
			triangles[i+2] = j+2;
			
			triangles[i+3] = j+2;
			triangles[i+4] = j+1;
			triangles[i+5] = j+3;
		}
		
		mesh.triangles = triangles;
		// Bounds must be rebuilt after the vertices change, or the renderer culls with stale
		// extents.
		mesh.RecalculateBounds();
		mesh.RecalculateNormals();
		
		
		EdgeCollider2D collider = this.GetComponent<EdgeCollider2D>();
		// The collider follows only the curve, so objects rest on the top edge.
		collider.points = colliderPoints.Select(arg => new Vector2(arg.x, arg.y)).ToArray();
		SetColor();
		SetSceneryWidth(Mathf.Abs(xmax - xmin));
		// Runs after this mesh is complete, and each sub-mesh in turn regenerates its own
		// sub-meshes.
		UpdateSubMeshes();
	}

	public void SetColor() {
		Color[] colors = new Color[mesh.vertexCount];
		for (int i = 0; i < colors.Length; i++) {
			colors[i] = color;
		}
		// Must be set after the vertices, since the array length must match the vertex count.
		mesh.colors = colors;
	}

	private void SetSceneryWidth(float width) {
		SceneryElement sceneryElement = this.GetComponent<SceneryElement>();
		if (sceneryElement != null) {
			sceneryElement.width = width;
		}
	}

	private void UpdateSubMeshes() {
		if (subMeshes != null) {
			foreach (SplineToMeshGenerator subMesh in subMeshes) {
				subMesh.GenerateMesh();
			}
		}
	}
	
}
