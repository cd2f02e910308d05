using UnityEngine;

/// <summary>
/// 技能镜头的一步（SkillCameraData 从 CameraData/*.xml 读入）
/// </summary>
public class CameraMoveStep
{
    /// <summary>
    /// Each field is set from the loaded camera data; nothing here checks ranges.
    /// </summary>
    public Enum_CameraMoveType eStepType;
    public float fStepTime;
    public Vector3 posCamera;
    public Vector3 posAim;
    public Enum_AimChangeType eAimChange;
    public int iAimIndex;
}
