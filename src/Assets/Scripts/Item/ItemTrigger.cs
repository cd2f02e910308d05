/*
 * Reacts to colliders entering one of an item's trigger volumes and dispatches on the trigger's
 * type. A player contact either runs a self-contained action and returns (move, fall, tween, jump,
 * sideways move, animation), or falls through to PlayerManager.OnItemCollider and an optional
 * hide. Hero-skill and player-dead contacts are forwarded separately. Hidden triggers are recorded
 * on the owning ItemNode, which re-activates them when it is spawned again. The box can be
 * stretched along z while its front face stays fixed.
 */
using UnityEngine;
using dradevan.Tools;
using System.Collections.Generic;

namespace dradevan.Item
{
    public class ItemTrigger : MonoBehaviour
    {
        /// <summary>
        /// Chooses the branch taken in OnTriggerEnter.
        /// </summary>
        public Enum_ItemTriggerType type;
        [HideInInspector]
        public int iEffect = 0;
        public List<Enum_ItemEffect> listEffect = new List<Enum_ItemEffect>();
        public Enum_ItemFlyAfterTrigger itemFlyAfterTrigger = Enum_ItemFlyAfterTrigger.Landscape;

        public ItemNode itemNode;
        public bool isDestroyAfterTrigger = false;
        public bool isChangeRoadAfterRevive = false;
        public bool isHideAfterTrigger = false;
        public bool isDirectlyHurt = false;
        public Enum_ItemSingleEffect itemSingleEffect;

        private Vector3 v3TriggerBaseSize;
        private Vector3 v3TriggerBaseCenter;
        /// <summary>
        /// Base size and center are captured on the first scale call only, so every later scale
        /// starts from the original box rather than compounding.
        /// </summary>
        private bool isScaled;

        public Animator animator;
        public Enum_TriggerAnimatorType triggerAnimatorType;

        private bool isSetStartPosition = false;

        public List<UITweener> tweenGroup;

        /// <summary>
        /// Folds the inspector list into the iEffect mask: entries valued 1 and 4 give 5. The list
        /// is then dropped, so listEffect is null afterwards and iEffect is the only record.
        /// </summary>
        void Start()
        {
            for (int i = 0; i < listEffect.Count; i++)
            {
                iEffect = iEffect | (int)listEffect[i];
            }
            listEffect.Clear();
            listEffect = null;
        }

        /// <summary>
        /// Outside editor mode, Fall triggers hide their item's model until StartFall_Money shows
        /// it. Tweens are disabled and rewound so StartTween plays them from the start, and the
        /// animator returns to "HoldOn".
        /// </summary>
        private void OnSpawned()
        {
            this.isSetStartPosition = false;
            if (this.type == Enum_ItemTriggerType.Fall && !ConstValue.isEditorModel)
            {
                this.itemNode.ShowHideModel(false);
            }

            //对Trigger上的动画进行初始化
            if (tweenGroup != null)
            {
                for (int i = 0, len = tweenGroup.Count; i < len; i++)
                {
                    tweenGroup[i].enabled = false;
                    tweenGroup[i].ResetToBeginning();
                }
            }

            ResetAnimator();
        }

        public void OnTriggerEnter(Collider colliderObj)
        {
            // 角色
            if (colliderObj.tag.Equals("Player"))
            {
#region itemtype
                // Cases that return here skip OnItemCollider and HideSelf. Eat, Hurt, the gesture
                // cases and any unlisted type go on to both.
                switch (this.type)
                {
                    case Enum_ItemTriggerType.Move:
                        this.itemNode.StartMove();
                        SoundManager.PlayerSoundEffect(Enum_SoundEffect.Sound_Eff_Ball, 1f);
                        return;
                    case Enum_ItemTriggerType.Fall:
                        this.itemNode.StartFall_Money();
                        return;
                    case Enum_ItemTriggerType.StartTween:
                        if (this.tweenGroup != null)
                        {
                            for (int i = 0, len = this.tweenGroup.Count; i < len; i++)
                            {
                                this.tweenGroup[i].enabled = true;
                            }
                        }
                        if (itemNode.strPrefabName.Equals("ZA_Water_PaiZi"))
                        {
                            SoundManager.PlayerSoundEffect(Enum_SoundEffect.Sound_Eff_BanZi);
                        }
                        return;
                    case Enum_ItemTriggerType.Eat:
                        switch (itemSingleEffect)
                        {
                            case Enum_ItemSingleEffect.DoubleEnergy:
                            case Enum_ItemSingleEffect.CiTie:
                            case Enum_ItemSingleEffect.WuDi:
                            case Enum_ItemSingleEffect.JinBiShuangBei:
                                SoundManager.PlayerSoundEffect(Enum_SoundEffect.Sound_Eff_EatItem);
                                break;
                        }
                        if (itemNode.type == Enum_ItemType.Activity_Word)
                        {
                            SoundManager.PlayerSoundEffect(Enum_SoundEffect.Sound_Eff_EatItem);
                        }
                        break;
                    case Enum_ItemTriggerType.Item_Jump:
                        PlayerManager.ins.StartItemJump(this.transform);
                        SoundManager.PlayerSoundEffect(Enum_SoundEffect.Sound_Eff_MoGuJump);
                        return;
                    case Enum_ItemTriggerType.Item_HMove:
                        PlayerManager.ins.StartItemHMove();
                        this.itemNode.HideTriggers();
                        SoundManager.PlayerSoundEffect(Enum_SoundEffect.Sound_Eff_QuanTaoKit);
                        return;
                    case Enum_ItemTriggerType.Item_HMove_L1:
                        PlayerManager.ins.StartItemHMove_L1();
                        this.itemNode.HideTriggers();
                        SoundManager.PlayerSoundEffect(Enum_SoundEffect.Sound_Eff_QuanTaoKit);
                        return;
                    case Enum_ItemTriggerType.Item_HMove_R1:
                        PlayerManager.ins.StartItemHMove_R1();
                        this.itemNode.HideTriggers();
                        SoundManager.PlayerSoundEffect(Enum_SoundEffect.Sound_Eff_QuanTaoKit);
                        return;
                    case Enum_ItemTriggerType.PlayAnimation:
                        PlayAnimator();
                        return;
                    case Enum_ItemTriggerType.Hurt:
                        // Only the first Hurt trigger a player contact reaches on a node gets
                        // through. It sets isLockHurt, so the node's other Hurt triggers return
                        // until the node respawns.
                        if (itemNode.isLockHurt)
                        {
                            return;
                        }
                        else
                        {
                            if (itemNode.type == Enum_ItemType.Collider)
                            {
                                SoundManager.PlayerSoundEffect(Enum_SoundEffect.Player_Collider);
                            }
                            itemNode.isLockHurt = true;
                        }
                        break;
                    case Enum_ItemTriggerType.InitGesture:
                        this.itemNode.gestureManager.InitItemGesture();
                        break;
                    case Enum_ItemTriggerType.InvalidGesture:
                        this.itemNode.gestureManager.InvalidGesture();
                        break;
                }

                PlayerManager.ins.OnItemCollider(this.itemNode, this);

                this.HideSelf();
#endregion
            }
            // 角色武器
            else if (colliderObj.tag.Equals("HeroSkill"))
            {
                // Move triggers ignore hero skills; other types pass the contact to the HeroSkill
                // component if the collider has one.
                if (this.type != Enum_ItemTriggerType.Move)
                {
                    HeroSkill heroSkill = colliderObj.transform.GetComponent<HeroSkill>();
                    if (heroSkill)
                    {
                        heroSkill.OnItemCollider(this.itemNode, this);
                    }
                }
            }
            //角色死亡碰撞区--防止道具被吃的过程中角色死亡
            else if (colliderObj.tag.Equals("PlayerDead"))
            {
                // Forwards the contact for every trigger type, bypassing the switch, then hides
                // the trigger as for a player contact.
                PlayerManager.ins.OnItemCollider(this.itemNode, this);
                this.HideSelf();
            }
        }

        /// <summary>
        /// Plays the state that matches the configured animator type; other types and a missing
        /// animator do nothing.
        /// </summary>
        private void PlayAnimator()
        {
            if (animator == null)
            {
                return;
            }

            if (triggerAnimatorType == Enum_TriggerAnimatorType.QuanTaoShort)
            {
                animator.Play("Out");
            }
            else if (triggerAnimatorType == Enum_TriggerAnimatorType.QuanTaoLong)
            {
                animator.Play("LongOut");
                SoundManager.PlayerSoundEffect(Enum_SoundEffect.Sound_Eff_QuanTaoShenChu);
            }
            else if (triggerAnimatorType == Enum_TriggerAnimatorType.QuanTaoGesture)
            {
                animator.Play("GestureQuanTaoOut");
            }
        }

        private void ResetAnimator()
        {
            if (animator == null)
            {
                return;
            }

            animator.Play("HoldOn");
        }

        /// <summary>
        /// Registering in listTriggerHide lets ItemNode.OnSpawned re-activate this trigger on
        /// reuse.
        /// </summary>
        private void HideSelf()
        {
            if (this.isHideAfterTrigger)
            {
                itemNode.listTriggerHide.Add(this);
                gameObject.SetActive(false);
            }
        }

        /// <summary>
        /// None disables the fly-out; any other value runs ItemNode.ItemFly_Run.
        /// </summary>
        public void ItemFly()
        {
            if (this.itemFlyAfterTrigger == Enum_ItemFlyAfterTrigger.None)
            {
                return;
            }

            this.itemNode.ItemFly_Run();
        }

        /// <summary>
        /// Multiplies the original depth by heroSpeedRatio and moves the center back by half the
        /// growth, so the front (+z) face stays fixed. A base depth of 4, center 0 and ratio 1.5
        /// give depth 6 and center -1, so the box spans -4 to 2 instead of -2 to 2.
        /// </summary>
        public void ScaleTrigger(int roleType, float heroSpeedRatio)
        {
            BoxCollider boxCollider = collider as BoxCollider;
            if (!this.isScaled)
            {
                v3TriggerBaseCenter = boxCollider.center;
                v3TriggerBaseSize = boxCollider.size;
                this.isScaled = true;
            }
            if (!this.isSetStartPosition)
            {
                this.isSetStartPosition = true;
            }
            Vector3 size = v3TriggerBaseSize;
            size.z *= heroSpeedRatio;

            float fAddSpace = size.z - v3TriggerBaseSize.z;

            Vector3 center = v3TriggerBaseCenter;
            center.z -= fAddSpace / 2;

            boxCollider.size = size;
            boxCollider.center = center;
        }

        /// <summary>
        /// Works like ScaleTrigger but takes an absolute depth. A length below the base moves the
        /// center forward and shrinks the box from the back: base 4 and length 2 give center 1,
        /// spanning 0 to 2.
        /// </summary>
        public void ScaleTriggerByValue(float length)
        {
            BoxCollider boxCollider = collider as BoxCollider;
            if (!this.isScaled)
            {
                v3TriggerBaseCenter = boxCollider.center;
                v3TriggerBaseSize = boxCollider.size;
                this.isScaled = true;
            }
            if (!this.isSetStartPosition)
            {
                this.isSetStartPosition = true;
            }
            Vector3 size = v3TriggerBaseSize;
            size.z = length;

            float fAddSpace = size.z - v3TriggerBaseSize.z;

            Vector3 center = v3TriggerBaseCenter;
            center.z -= fAddSpace / 2;

            boxCollider.size = size;
            boxCollider.center = center;
        }

    }
}
