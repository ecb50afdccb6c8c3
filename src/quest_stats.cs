/*
 * An empty script class with no fields or methods.
 */
using UnityEngine;

public class quest_stats : MonoBehaviour {
}
