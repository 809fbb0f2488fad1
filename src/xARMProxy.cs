/*
 * Empty MonoBehaviour marked to run in edit mode; defines no members.
 */
using UnityEngine;

[ExecuteInEditMode]
public class xARMProxy : MonoBehaviour {
}
