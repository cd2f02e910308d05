/*
 * Pauses the game and hides the UI while this pooled arrow is spawned, and sets the game back to
 * running when the arrow is despawned or destroyed.
 */
using UnityEngine;

public class TeachArrow : MonoBehaviour
{
    public GameObject objSound;
    
    void OnSpawned()
    {
        GodBLL.gameState = Enum_GameState.Game_UI_Pause;
        dradevan.Tools.ConstValue.isHideUI = true;
        // The voice object is shown only while iOperateSoundTime is below 2.
        if (objSound != null && GameMainBLL.ins != null && GameMainBLL.ins.iOperateSoundTime < 2)
        {
            objSound.SetActive(true);
        }
    }

    void OnDespawned()
    {
        GodBLL.gameState = Enum_GameState.Game_Running;
        dradevan.Tools.ConstValue.isHideUI = false;
    }

    void OnDestroy()
    {
        GodBLL.gameState = Enum_GameState.Game_Running;
        dradevan.Tools.ConstValue.isHideUI = false;

        if (GameMainBLL.ins != null)
        {
            // Only the count modulo 50 matters: 51 gives 1 and plays DoWell, 3 plays WellDone, and
            // other values play nothing.
            var iTeachTime = GameMainBLL.ins.iOperateSoundTime % 50;
            switch (iTeachTime)
            {
                case 1:
                    SoundManager.PlayerSoundEffect(Enum_SoundEffect.Sound_Teach_09DoWell);
                    break;
                case 3:
                    SoundManager.PlayerSoundEffect(Enum_SoundEffect.Sound_Teach_10WellDone);
                    break;
            }
        }
    }

    void Start()
    {
    }

}
