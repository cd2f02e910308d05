/*
 * Gives the object a PlayBossSound method that plays the Sound_Gesture_ShouShiBoss effect through
 * SoundManager.
 */
using UnityEngine;
using dradevan;

public class GestureAnimatorCallback :MonoBehaviour {

    public GestureAnimatorCallback()
    {
    }


    
#region 动画CallBack
    void PlayBossSound()
    {
		SoundManager.PlayerSoundEffect(Enum_SoundEffect.Sound_Gesture_ShouShiBoss);
    }
    #endregion
}
