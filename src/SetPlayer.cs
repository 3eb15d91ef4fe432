using UnityEngine;

/// <summary>
/// 设置玩家组件类
/// </summary>
public class SetPlayer : MonoBehaviour {
    /// <summary>
    /// 武器类型
    /// </summary>
    public int WeaponType = 100;
}
