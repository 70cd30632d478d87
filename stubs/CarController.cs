// Stand-in for the Standard Assets car controller (UnityStandardAssets.Vehicles.Car.CarController),
// of which the game used its own modified copy: a small working replacement written for this game,
// not the package.
using UnityEngine;

namespace UnityStandardAssets.Vehicles.Car
{
	/// <summary>
	/// Sits on a drivable car with a Rigidbody. While its object is active and _CanDriveFuel is
	/// set, the held car joystick drives it: stick y accelerates along the car's forward (10 units/s²
	/// at full stick), stick x turns it (60°/s at full stick, reversed when backing up, none when
	/// standing). The velocity follows the car's heading, up to 50 units/s; the Rigidbody's drag
	/// slows it. Each frame CurrentCarSpeed is set to the car's speed.
	/// </summary>
	public class CarController : MonoBehaviour
	{
		public static bool _CanDriveFuel = true;
		public static float CurrentCarSpeed;

		/// <summary>The car joystick (set by the scene).</summary>
		public ETCJoystick joystick;

		const float Acceleration = 10f, TurnRate = 60f, TopSpeed = 50f;

		void Update()
		{
			Rigidbody body = GetComponent<Rigidbody>();
			if (body == null)
				return;
			Vector3 forward = transform.forward;
			float along = Vector3.Dot(body.velocity, forward);
			if (_CanDriveFuel && joystick != null && joystick.isActiveAndEnabled && joystick.activated && joystick.isOnDrag)
			{
				Vector2 stick = joystick.axisValue;
				if (Mathf.Abs(along) > 0.1f)
					transform.Rotate(0f, TurnRate * stick.x * Mathf.Sign(along) * Time.deltaTime, 0f);
				along += Acceleration * stick.y * Time.deltaTime;
				forward = transform.forward;
			}
			body.velocity = forward * Mathf.Clamp(along, -TopSpeed, TopSpeed);
			CurrentCarSpeed = body.velocity.magnitude;
		}
	}
}
