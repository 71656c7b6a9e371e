/*
 * Extends the blur panel's fade to plain meshes in Foreground, meaning those without a 2D Toolkit
 * sprite or text mesh. On both show and hide, each such mesh gets every vertex colour and its
 * material _Color set to the tween colour.
 */
using UnityEngine;

public class UpdateMeshColorPanel : BlurEffectPanel {
	
	protected override void OnShowForeColorUpdate (Color color)
	{
		base.OnShowForeColorUpdate (color);
		MeshFilter[] filters = Foreground.GetComponentsInChildren<MeshFilter>(true);
		foreach(var filter in filters) {
			if(filter.GetComponent<tk2dBaseSprite>() == null && filter.GetComponent<tk2dTextMesh>() == null) {
				// The array is sized to the vertex count because mesh.colors takes one entry per
				// vertex.
				Color[] colors = new Color[filter.mesh.vertices.Length];
				for (int i = 0; i < colors.Length; i++) {
					colors [i] = color;
				}
				filter.mesh.colors = colors;
				filter.GetComponent<Renderer>().material.SetColor("_Color", color);
			}
		}
	}
	
	protected override void OnHideForeColorUpdate (Color color)
	{
		base.OnHideForeColorUpdate (color);
		MeshFilter[] filters = Foreground.GetComponentsInChildren<MeshFilter>(true);
		foreach(var filter in filters) {
			if(filter.GetComponent<tk2dBaseSprite>() == null && filter.GetComponent<tk2dTextMesh>() == null) {
				// Same per-vertex fill as on show, so hiding fades the plain meshes back out.
				Color[] colors = new Color[filter.mesh.vertices.Length];
				for (int i = 0; i < colors.Length; i++) {
					colors [i] = color;
				}
				filter.mesh.colors = colors;
				filter.GetComponent<Renderer>().material.SetColor("_Color", color);
			}
		}
	}
}
