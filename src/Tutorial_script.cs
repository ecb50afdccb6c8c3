/*
 * An empty script class with no fields or methods.
 */
using UnityEngine;

public class Tutorial_script : MonoBehaviour {
}
