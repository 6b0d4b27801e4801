/*
 * Swaps the mesh on the assigned meshFilter to show damage on one side. BACK, FRONT, LEFT and
 * RIGHT map to their hit meshes, and any other AutoPartType maps to the default mesh. SetDefault
 * puts the undamaged mesh back.
 */
using UnityEngine;
using UnityEngine.UI;

public class MeshReplacer : MonoBehaviour 
{
	public MeshFilter meshFilter;

	[SerializeField] private Mesh defaultMesh;
	[SerializeField] private Mesh rightHitMesh;
	[SerializeField] private Mesh leftHitMesh;
	[SerializeField] private Mesh backHitMesh;
	[SerializeField] private Mesh forwardHitMesh;

	MeshFilter _meshFilter;

	public void SetDefault()
	{
		ReplaceMesh(defaultMesh);
	}

	public void ReplaceMeshByType(AutoPartType type)
	{
		switch (type)
		{
			case AutoPartType.BACK:
				ReplaceMesh(backHitMesh);
				break;
			case AutoPartType.FRONT:
				ReplaceMesh(forwardHitMesh);
				break;
			case AutoPartType.LEFT:
				ReplaceMesh(leftHitMesh);
				break;
			case AutoPartType.RIGHT:
				ReplaceMesh(rightHitMesh);
				break;
			// Any AutoPartType other than the four sides falls back to the undamaged mesh.
			default:
				ReplaceMesh(defaultMesh);
				break;
		}
	}

	/// <summary>
	/// Does nothing when meshFilter is unassigned, so the component can sit on an object that has
	/// no filter.
	/// </summary>
	private void ReplaceMesh(Mesh replaceMesh)
	{
		if (meshFilter != null)
			meshFilter.mesh = replaceMesh;
	}
}
