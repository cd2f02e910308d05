/*
 * Destroys the group once it has had children and has none left; the flag keeps a group from being
 * removed before its enemies are attached.
 */
using UnityEngine;

namespace dradevan.Enemy
{
    /// <summary>
    /// 一组敌人的父节点：组里的敌人都被打倒或收回后，删掉这个空的父节点
    /// </summary>
    public class EnemyListManager : MonoBehaviour
    {
        private bool isHaveEnemy = false;

        void Update()
        {
            if (transform.childCount > 0)
            {
                isHaveEnemy = true;
            }
            else if (isHaveEnemy)
            {
                Destroy(gameObject);
            }
        }
    }
}
