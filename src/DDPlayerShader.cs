using UnityEngine;

/// <summary>
/// Switches heroes' materials to the battle shader.
/// </summary>
public class DDPlayerShader
{
	private static DDPlayerShader st_Self;

	public static DDPlayerShader self
	{
		get { return st_Self ?? (st_Self = new DDPlayerShader()); }
	}

	/// <summary>Every renderer under the hero draws with the battle shader.</summary>
	public void setBattleShader(GameObject character)
	{
		foreach (Renderer renderer in character.GetComponentsInChildren<Renderer>(true))
			renderer.material.shader = Shader.Find("BattleCharacter");
		CLogger.Log("DDPlayerShader::setBattleShader - " + character.name);
	}
}
