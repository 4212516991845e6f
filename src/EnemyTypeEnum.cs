/*
 * Enumerates enemy kinds; only Enemy1 is defined so far.
 */
using UnityEngine;

public enum EnemyTypeEnum {
    Enemy1,
}
