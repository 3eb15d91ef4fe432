using UnityEngine;

public class ShadowMapManager : MonoBehaviour {
	public Camera light;
	public Texture shadowMap; // depth texture for the shadow map
	public Transform cube; // some object whose distance to the camera is measured in the shader, and made distorted accordingly
	public Camera mainCam; // the main camera in the scene
	public Shader shader; // the shader that renders a simple texture lookup
	public float shadowDist = 0.03f; // shadow offset and softening

	void Start () {
	}

	/// <summary>
	/// Runs before each frame this camera renders, so the depth map and matrix stay current with
	/// the light.
	/// </summary>
	void OnPreRender() {
		light.RenderWithShader(shader,null);  // render the depth map
		// Right-hand matrix applies first: world to light view, then light projection.
		Shader.SetGlobalMatrix ("_x_lightVP", light.projectionMatrix * light.worldToCameraMatrix); // set up the shader matrix 
		Shader.SetGlobalTexture ("_x_shadowMap", shadowMap); // add the depth map to the shader
	}
}
