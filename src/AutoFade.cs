/*
 * Declares a script component with no fields or code of its own.
 */
using UnityEngine;

public class AutoFade : MonoBehaviour {
}
