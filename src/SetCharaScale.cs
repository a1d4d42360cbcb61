/*
 * An empty component; the trash prefab carries it with no behaviour.
 */
using UnityEngine;

public class SetCharaScale : MonoBehaviour
{
}
