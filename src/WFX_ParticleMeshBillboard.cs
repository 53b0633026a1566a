using UnityEngine;

[RequireComponent(typeof(ParticleSystemRenderer))]
public class WFX_ParticleMeshBillboard : MonoBehaviour 
{
	//cached mesh
	Mesh mesh;
	//rotation data (in case we don't rotate the camera directly)
	Vector3[] vertices;
	Vector3[] rotVertices;
	
	/// <summary>
	/// Works on a private copy of the mesh so the shared mesh asset is never rewritten.
	/// </summary>
	void Awake()
	{
		//create a copy of this mesh object
		mesh = (Mesh)Instantiate(GetComponent<ParticleSystemRenderer>().mesh);
		//assign it to this mesh component
		GetComponent<ParticleSystemRenderer>().mesh = mesh;
		//cache the vertices and create a new array for use when applying rotation
		vertices = new Vector3[mesh.vertices.Length];
		// The vertices are copied once here because each mesh.vertices read returns a new array.
		for (int i = 0; i < vertices.Length; i++)
		{
			vertices[i] = mesh.vertices[i];
		}
		//create rotation data
		rotVertices = new Vector3[vertices.Length];
	}

	/// <summary>
	/// Runs once for each camera about to draw this object, so the mesh faces whichever camera is
	/// rendering.
	/// </summary>
	void OnWillRenderObject()
	{
		if (mesh == null || Camera.current == null)
		{
			return;
		}
		
		//calculate billboard matrix

		Quaternion matrix = Quaternion.LookRotation(Camera.current.transform.forward, Camera.current.transform.up);

		//inverse the object rotation so that it will be unchanged after setting the vertices
		
		Quaternion invObjRotation = Quaternion.Inverse(transform.rotation);
		
		// Each pass rotates the cached original vertices, not the last result, so rotations never
		// add up over frames.
		for (int i = 0; i < rotVertices.Length; i++)
		{	
			rotVertices[i] = matrix * vertices[i];
			
			//apply the inverse rotation
			
			rotVertices[i] = invObjRotation * rotVertices[i];
		}		
		
		//apply the vertex data back to the mesh
		
		mesh.vertices = rotVertices;
	}
}
