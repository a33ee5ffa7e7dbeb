/*
 * Declares an empty MainMenu behaviour with no fields or methods.
 */
using UnityEngine;
using Zallelia.Mynos.Triggers;

public class MainMenu : MonoBehaviour {
}
