using UnityEngine;

/// <summary>
/// MessageBox 的左/右/中/关闭按键 (预制上的按键物体)
/// </summary>
public class ButtonController : MonoBehaviour
{
}
