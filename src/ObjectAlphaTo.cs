/*
 * Fades or whitens the mesh and skinned mesh renderers found under this object, plus a separately
 * assigned list of UI widgets. InitArray must run before the other methods, because it fills the
 * renderer arrays they loop over. RenderALphaTo tweens the alpha through AlphaUpdate, which puts
 * each material on a transparent shader and writes the alpha into _Color. ToWhite stores each
 * renderer's main texture and shows a white texture in its place, and ToDefault restores the
 * stored textures.
 */
using UnityEngine;
using System.Collections.Generic;

public class ObjectAlphaTo : MonoBehaviour
{
	Shader shader;
    float time;
	float m_alpha = 1.0f;
	/// <summary>
	/// Original textures keyed by GameObject name. Renderers that share a name share one entry, and
	/// only the first texture seen for a name is kept, so calling ToWhite again does not store
	/// white.
	/// </summary>
	Dictionary<string,Texture> cache = new Dictionary<string,Texture> ();
	Texture2D whiteTexture;
	MeshRenderer[] mesh;
	SkinnedMeshRenderer[] skinned;
	UIWidget[] uiwidget;
	
	// Use this for initialization
	void Start () 
	{
		shader = Shader.Find ("DoubleSide/Transparent/DiffuseAlpha");
		whiteTexture = (Texture2D)Resources.Load ("white");
		// Empty rather than null so AlphaUpdate works before any widgets are set; a list set
		// before Start is kept.
		if (uiwidget == null)
			uiwidget = new UIWidget[0];
	}

    public void RenderALphaTo(float time, float alpha)
    {
        // After a 0.2 s delay, the tween runs from the stored alpha to the target, calling
        // AlphaUpdate with each interpolated value.
        AMTween.ValueTo(gameObject, AMTween.Hash("delay", 0.2, "time", time, "from", this.m_alpha, "to", alpha, "easetype", AMTween.EaseType.linear, "onupdate", "AlphaUpdate"));
        this.time = time;
        m_alpha = alpha;
	}

	public void setAlpha(float a){
		m_alpha = a;
		AlphaUpdate (a);
	}

	public void ToWhite()
    {
		foreach (MeshRenderer m in mesh) {
			string key = m.gameObject.name;
			if(!cache.ContainsKey(key)){
				cache.Add(key,m.material.mainTexture);
			}
			m.material.mainTexture = whiteTexture;
		}
		
		foreach (SkinnedMeshRenderer m in skinned) {
			string key = m.gameObject.name;
			if(!cache.ContainsKey(key)){
				cache.Add(key,m.material.mainTexture);
			}
			m.material.mainTexture = whiteTexture;
		}
	}
	
	public void ToDefault(){
		foreach (MeshRenderer m in mesh) {
			string key = m.gameObject.name;
			if(cache.ContainsKey(key)){
				m.material.mainTexture = cache[key];
			}
		}
		
		foreach (SkinnedMeshRenderer m in skinned) {
			string key = m.gameObject.name;
			if(cache.ContainsKey(key)){
				m.material.mainTexture =cache[key];
			}
		}
	}
	
	public void AlphaUpdate(float alpha)
	{
		m_alpha = alpha;
		foreach (MeshRenderer m in mesh) {
			if(m == null || m.materials == null){
				continue;
			}
			
			for(int i=0; i<m.materials.Length; ++i)
            {
				m.materials[i].shader = shader;
				Color c = m.materials[i].GetColor ("_Color");
				c.a = alpha;
                m.materials[i].SetColor("_Color", c);
			}
		}
		
		foreach (SkinnedMeshRenderer m in skinned) {
			foreach(Material mat in m.materials){
				mat.shader = shader;
				Color c = mat.GetColor ("_Color");
				c.a = alpha;
				mat.SetColor("_Color",c);

			}
		}

		if (uiwidget != null) {
			foreach (UIWidget widget in uiwidget) {
				widget.alpha = alpha;
			}
		}

	}

	/// <summary>
	/// Must run before ToWhite, ToDefault or AlphaUpdate, because until then mesh and skinned are
	/// null.
	/// </summary>
	public void InitArray(){
		mesh = this.gameObject.GetComponentsInChildren<MeshRenderer>();
		skinned = this.gameObject.GetComponentsInChildren<SkinnedMeshRenderer>();
	}

	public void setUiWidgetList(UIWidget[] data){
		uiwidget = data;
	}
	
	// Update is called once per frame
	void Update () {
		
	}
}
