/*
 * Merges this object's mesh and its children's meshes into one new mesh at start, using each
 * mesh's local position, rotation and scale.
 */
using UnityEngine;

[RequireComponent(typeof(MeshFilter))]
[RequireComponent(typeof(MeshRenderer))]
public class MeshCombiner : MonoBehaviour
{
	private	void Start ()
	{
		// This includes the object's own MeshFilter, so the loop also deactivates this object.
		MeshFilter[] meshFilters = GetComponentsInChildren<MeshFilter>();
        CombineInstance[] combine = new CombineInstance[meshFilters.Length];
        for (int i = 0; i < meshFilters.Length; i++)
        {
			combine[i].mesh = meshFilters[i].sharedMesh;
            combine[i].transform = Matrix4x4.TRS(meshFilters[i].transform.localPosition, meshFilters[i].transform.localRotation, meshFilters[i].transform.localScale);
            meshFilters[i].gameObject.SetActive(false);
        }
        transform.GetComponent<MeshFilter>().mesh = new Mesh();
        transform.GetComponent<MeshFilter>().mesh.CombineMeshes(combine);
        // Reactivates this object, which the loop switched off along with the sources.
        transform.gameObject.SetActive(true);
	}
}
