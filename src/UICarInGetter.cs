/*
 * An empty marker component that UICarIn looks up to find the root of its loaded content.
 */
using UnityEngine;

public class UICarInGetter : MonoBehaviour {
   
}
