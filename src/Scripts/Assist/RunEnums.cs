// 跑酷中玩家、镜头、手势用到的枚举

/// <summary>左右换道的状态</summary>
public enum Enum_HorizonMoveState
{
    NoMove,
    LeftMoving,
    RightMoving,
}

/// <summary>死亡原因</summary>
public enum Enum_DeadReason
{
    /// <summary>
    /// None is 0, so a freshly declared Enum_DeadReason holds None.
    /// </summary>
    None,
    /// <summary>撞到障碍</summary>
    ColliderItem,
    /// <summary>时间到</summary>
    TimeOut,
}

/// <summary>连击攻击段</summary>
public enum Enum_AttackState
{
    None,
    attack1, attack2, attack3, attack4, attack5,
    crouchAttack,
}

/// <summary>技能镜头一步的类型（SkillCameraData 的 StepType 序号）</summary>
public enum Enum_CameraMoveType
{
    NomoveJustWait,
    PosCameraMove,
    PosAimMove,
    PosBothMove,
    AimChange,
    CameraChange,
}

/// <summary>2015手势：序号即 PointCloudRegognizer.newTemplates 的下标</summary>
public enum Enum_GestureType2015
{
    /// <summary>
    /// Circle through V are newTemplates indices 0 to 4, and None is 5. Inserting a shape anywhere
    /// shifts the later indices, so the template list has to shift with it.
    /// </summary>
    Circle,
    Triangle,
    Square,
    Lightning,
    V,
    None,
}
