/*
 * Keeps the Graphic's raycast area but builds an empty mesh and never marks itself for rebuild.
 */
using UnityEngine;
using UnityEngine.UI;
	
/// <summary>
/// A Graphic that inherits from graphic but generates no vertices.
/// This can be used as an invisible raycast target for receiving events.
/// </summary>
public class NonDrawingGraphic : Graphic {

	/// <summary>
	/// Empty overrides skip the canvas rebuild work that would produce nothing visible.
	/// </summary>
	public override void SetMaterialDirty() {}
	public override void SetVerticesDirty() {}

	protected override void OnPopulateMesh(VertexHelper vh) {
		vh.Clear();
	}
}
