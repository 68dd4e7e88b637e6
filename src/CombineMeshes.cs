using UnityEngine;

[AddComponentMenu("UrbanReignSystem/Optimizations/CombineMeshes")]
[RequireComponent(typeof (MeshFilter))]
[RequireComponent(typeof (MeshRenderer))]
public class CombineMeshes : MonoBehaviour {


void  Awake (){
	// The parent's rotation is stored before the children are merged.
	Quaternion oldRot = transform.rotation;
	transform.position = transform.TransformPoint(Vector3.zero);
    // get all meshfilters from child objects.
	MeshFilter[] meshFilters = GetComponentsInChildren<MeshFilter>();
	MeshRenderer[] meshRenderers = GetComponentsInChildren<MeshRenderer>();
	
	
    // fill an array of CombineInstances and store the old positions.
	CombineInstance[] combine = new CombineInstance[meshFilters.Length-1];
	Vector3[] posit =new Vector3[meshFilters.Length-1];
    for (int i=1;i<meshFilters.Length;i++) {
		combine[i-1].mesh = meshFilters[i].sharedMesh;
		// Each child mesh is baked in world space, so the parent's own transform is applied on top
		// of it again.
		combine[i-1].transform = meshFilters[i].transform.localToWorldMatrix;
		posit[i-1] = meshFilters[i].transform.position ;
		// destroy the old meshes and the old renderers.
		Destroy(meshFilters[i]);
		Destroy(meshRenderers[i]);
		}
		
	// assign the new mesh and combine the submeshes
	((MeshFilter)transform.GetComponent(typeof(MeshFilter))).mesh = new Mesh();
	((MeshFilter)transform.GetComponent(typeof(MeshFilter))).mesh.CombineMeshes(combine, true, true);
	
		transform.position = transform.InverseTransformPoint (transform.position) ;
		 transform.rotation =   oldRot* Quaternion.Inverse (transform.rotation);
	// Set the old position/world Matrix back
		for (int i=1;i<meshFilters.Length;i++) {
			// The child positions are restored after the parent is moved.
			meshFilters[i].transform.position = posit[i-1];
			}
	}
	[ContextMenu("GetChildMaterial")]
	 public void  GetChildMaterial (){
	MeshRenderer[] meshRenderers = GetComponentsInChildren<MeshRenderer>();
	MeshRenderer makerenderer = (MeshRenderer)transform.GetComponent(typeof(MeshRenderer));
	
	// Uses the first child's material, since the merged mesh has one submesh.
	if(meshRenderers.Length>1)
	{
	makerenderer.material= meshRenderers[1].sharedMaterial;
	print ("添加完毕");
		}
	}
}
