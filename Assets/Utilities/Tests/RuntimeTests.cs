/*
 * Declares a Unity component class whose body is empty.
 */
using UnityEngine;

namespace CydeMex.Utilities.Tests
{
	/// <summary>
	/// Deriving from MonoBehaviour lets it attach to GameObjects, but it defines no behavior.
	/// </summary>
	public class RuntimeTests : MonoBehaviour
	{
	}
}
