/*
 * Result of a picture load: a texture, an error text, or both.
 */
using UnityEngine;


public class GetPictureResult
{
	public Texture2D Texture { get; set; }
	public string error { get; set; }	   
}
