/*
 * On Start, switches the materials of the mesh and skinned mesh renderers under this object to the
 * DoubleSide/Transparent/DiffuseAlpha shader and resets their _Color to opaque white, which clears
 * any earlier tint or transparency.
 */
using UnityEngine;

public class ShaderSet : MonoBehaviour {

	// Use this for initialization
	void Start () {
		setModelShader ();
	}

	public void setModelShader(){
		Shader shader = Shader.Find ("DoubleSide/Transparent/DiffuseAlpha");
		MeshRenderer[] mesh = gameObject.GetComponentsInChildren<MeshRenderer>();
		SkinnedMeshRenderer[] skinned = gameObject.GetComponentsInChildren<SkinnedMeshRenderer>();
		foreach (MeshRenderer m in mesh) {
			for(int i=0; i<m.materials.Length; ++i){
				m.materials[i].shader = shader;
				m.materials[i].SetColor("_Color" , Color.white);
			}
		}

		foreach (SkinnedMeshRenderer m in skinned) {
			foreach(Material mat in m.materials)
			{
				mat.shader = shader;
				mat.SetColor("_Color" , Color.white);
			}
		}
	}

	// Update is called once per frame
	void Update () {
	}
}
