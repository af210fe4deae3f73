/*
 * Declares a Unity component that holds no state and has no behaviour.
 */
using UnityEngine;

public class PlayResultMain : MonoBehaviour {
	/// <summary>
	/// This empty constructor does nothing when the component is created.
	/// </summary>
	public PlayResultMain () {}
}
