// Stand-in for the Easy Touch Controls joystick (ETCJoystick): a small working replacement written
// for this game, not the package. There is no touch screen: the host holds the stick with Hold(x, y)
// and lets go with Release().
using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>One joystick axis; its directTransform is what the stick moves.</summary>
public class ETCAxis
{
	public Transform directTransform;
}

/// <summary>
/// While enabled, activated and held, each frame it reports the stick to its onMove listeners and
/// then moves the axes' direct transforms: in turn-and-move mode axisX's transform turns to the
/// stick direction (atan2(x, y) in degrees plus tmAdditionnalRotation, about y) and walks forward
/// at tmSpeed (the game sets tmSpeed from the stick length); otherwise axisX's transform steps
/// sideways by x and axisY's forward by y, at tmSpeed. Switching activated off lets go of the stick.
/// </summary>
public class ETCJoystick : MonoBehaviour
{
	public class OnMoveHandler
	{
		readonly List<Action<Vector2>> listeners = new List<Action<Vector2>>();

		public void AddListener(Action<Vector2> call) => listeners.Add(call);

		public void Invoke(Vector2 move)
		{
			foreach (Action<Vector2> call in listeners.ToArray())
				call(move);
		}
	}

	public OnMoveHandler onMove = new OnMoveHandler();
	public ETCAxis axisX = new ETCAxis();
	public ETCAxis axisY = new ETCAxis();
	public float tmSpeed = 5f;
	public float tmAdditionnalRotation;
	public bool isTurnAndMove;
	public bool enableWallDetection;
	/// <summary>Camera follow: while the joystick is enabled, cameraTransform stays followDistance
	/// behind and followHeight above cameraLookAt, looking at it (both set by the scene).</summary>
	public float followDistance;
	public float followHeight;
	public Transform cameraTransform;
	public Transform cameraLookAt;

	bool isActivated = true;

	public bool activated
	{
		get => isActivated;
		set
		{
			isActivated = value;
			if (!value)
				Release();
		}
	}

	/// <summary>True while the stick is held.</summary>
	public bool isOnDrag { get; private set; }

	/// <summary>The stick while held (length at most 1), else zero.</summary>
	public Vector2 axisValue { get; private set; }

	public void Hold(float x, float y)
	{
		Vector2 stick = new Vector2(x, y);
		axisValue = stick.magnitude > 1f ? stick.normalized : stick;
		isOnDrag = true;
	}

	public void Release()
	{
		isOnDrag = false;
		axisValue = Vector2.zero;
	}

	void Update()
	{
		if (cameraTransform != null && cameraLookAt != null)
		{
			Vector3 back = Quaternion.Euler(0f, cameraLookAt.eulerAngles.y, 0f) * Vector3.forward * followDistance;
			cameraTransform.position = cameraLookAt.position - back + Vector3.up * followHeight;
			cameraTransform.LookAt(cameraLookAt);
		}
		if (!activated || !isOnDrag)
			return;
		Vector2 stick = axisValue;
		onMove.Invoke(stick);
		float step = tmSpeed * Time.deltaTime;
		if (isTurnAndMove)
		{
			Transform t = axisX.directTransform;
			if (t == null || stick.magnitude == 0f)
				return;
			t.rotation = Quaternion.Euler(0f, Mathf.Atan2(stick.x, stick.y) * Mathf.Rad2Deg + tmAdditionnalRotation, 0f);
			t.position += t.forward * step;
		}
		else
		{
			if (axisX.directTransform != null)
				axisX.directTransform.position += axisX.directTransform.right * (step * stick.x);
			if (axisY.directTransform != null)
				axisY.directTransform.position += axisY.directTransform.forward * (step * stick.y);
		}
	}
}
