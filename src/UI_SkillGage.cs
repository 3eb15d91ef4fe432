/// <summary>
/// The battle HUD's skill gauge.
/// </summary>
public class UI_SkillGage : MonoSingleton<UI_SkillGage>
{
}
