/*
 * Needs a BoxCollider2D on the same object; the trash prefab has one.
 */
using UnityEngine;

public class SetCollider : MonoBehaviour
{
    //SetColliderGrpからのブロードキャストで当たり判定を戻す
    void SetBoxCollider()
    {
        GetComponent<BoxCollider2D>().enabled = true;
    }
}
