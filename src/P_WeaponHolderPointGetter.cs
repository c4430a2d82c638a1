/*
 * Exposes one inspector-set Transform, holderPoint, for other code.
 */
using UnityEngine;

public class P_WeaponHolderPointGetter : MonoBehaviour
{
    public Transform holderPoint;
}
