using UnityEngine;

public class ShadowLookAt : MonoBehaviour {
	public Transform tran;
	public Vector3 OffSet;

	// Use this for initialization
	void Start () {
	}
	
	// Update is called once per frame
	void LateUpdate () {
		// This runs in LateUpdate, so this fixed rotation overrides any rotation set earlier in
		// the frame.
		transform.eulerAngles = new Vector3 (71.0f, 4.3f, -6.5f);
	}
}
