/*
 * An empty script class with no fields or methods.
 */
using UnityEngine;

public class AD_script : MonoBehaviour {
}
