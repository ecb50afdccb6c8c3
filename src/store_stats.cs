/*
 * An empty script class with no fields or methods.
 */
using UnityEngine;

public class store_stats : MonoBehaviour {
}
