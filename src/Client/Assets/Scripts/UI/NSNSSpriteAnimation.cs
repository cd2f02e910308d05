/*
 * Cycles the UISprite's sprite name through arrFrameName at fFramesPerSecond and loops by taking
 * the elapsed frame count modulo the list length.
 */
using UnityEngine;

/// <summary>
/// 序列帧动画：按帧率循环切换同一物体上 UISprite 的图片名
/// </summary>
public class NSNSSpriteAnimation : MonoBehaviour
{
    public string[] arrFrameName = new string[0];
    public float fFramesPerSecond = 10f;

    private UISprite sprite;
    private float fTime;

    void Awake()
    {
        sprite = GetComponent<UISprite>();
    }

    void Update()
    {
        if (sprite == null || arrFrameName.Length == 0)
        {
            return;
        }
        fTime += Time.deltaTime;
        // At 10 fps with four frames, 0.35 s shows frame 3 and 0.45 s wraps back to frame 0.
        sprite.spriteName = arrFrameName[(int)(fTime * fFramesPerSecond) % arrFrameName.Length];
    }
}
