using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Graphic with no mesh. It can catch raycasts without drawing anything.
/// </summary>
public class NonDrawingGraphic : Graphic
{
    /// <summary>
    /// Empty overrides skip rebuilds, because there is nothing to draw.
    /// </summary>
    public override void SetMaterialDirty() { return; }
    public override void SetVerticesDirty() { return; }

    protected override void OnPopulateMesh(VertexHelper vh) {
        vh.Clear();
              
         return; 
    }
}
