/*
 * Marks the money pack inside a mission house; the dialogue camera looks at it.
 */
using UnityEngine;

public class DollarPackScript : MonoBehaviour {
}
