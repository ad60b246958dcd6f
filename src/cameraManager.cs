/*
 * Moves the camera each frame. Arrow keys and middle-mouse dragging pan it, and the scroll wheel
 * changes field of view within 30 to 120. After that, position is clamped: x to ±30, and y to a
 * band that widens as the view narrows. Movement is applied in world space with z zeroed, so depth
 * never changes.
 */
using System.Runtime.CompilerServices;
using UnityEngine;
using UnityEngine.EventSystems;

public class cameraManager : MonoBehaviour
{
	/// <summary>
	/// Assigned in Start; resetPosition relies on Start having run.
	/// </summary>
	private Camera cam;
	private int maxView = 120;
	private int minView = 30;
	private float slideSpeed = 20;
	private int panSpeed = 5;
	private float dragspeed = 10;

	private float mouseCenter;
	private bool isDragging;
	Vector3 mousePos;
	Vector3 oriScreenPos;

	private void Start()
	{
		cam = GetComponent<Camera>();
	}
	public void resetPosition()
	{
		cam.transform.position = new Vector3(0, 0, -22);
		cam.fieldOfView = 90;
	}
	private void Update()
	{
		// All input is summed into one vector and applied with a single Translate.
		Vector3 globalPosition = new Vector3(0, 0, 0);
		if (Input.GetKey(KeyCode.UpArrow))
		{
			// 5 × 0.01 = 0.05 units per frame with no deltaTime, so speed follows frame rate.
			globalPosition += (transform.up * panSpeed * 0.01f);
		}
		if (Input.GetKey(KeyCode.DownArrow))
		{
			globalPosition -= (transform.up * panSpeed * 0.01f);
		}
		if (Input.GetKey(KeyCode.RightArrow))
		{
			globalPosition += (transform.right * panSpeed * 0.01f);
		}
		if (Input.GetKey(KeyCode.LeftArrow))
		{
			globalPosition -= (transform.right * panSpeed * 0.01f);
		}
		if (Input.GetMouseButtonDown(2))
		{
			isDragging = true;
			mousePos = Input.mousePosition;
		}
		if (Input.GetMouseButtonUp(2))
		{
			isDragging = false;
		}

		if (isDragging)
		{
			Vector3 mouseOffset = Input.mousePosition - mousePos;
			// Negated so the scene follows the cursor; a 20-pixel rightward drag moves the camera
			// 2 units left.
			globalPosition += (mouseOffset * 0.01f * dragspeed * -1);
			mousePos = Input.mousePosition;
		}
		globalPosition.z = 0;
		transform.Translate(globalPosition, Space.World);
		float scroll = Input.GetAxis("Mouse ScrollWheel");
		if (scroll < 0)
		{
			if (cam.fieldOfView <= maxView)
			{
				// Each scroll step changes the view by 10 × 20 × 0.01 = 2 degrees, then clamps.
				cam.fieldOfView += (10) * slideSpeed * 0.01f;
				if (cam.fieldOfView >= maxView)
				{
					cam.fieldOfView = maxView; //make sure it is not too far
				}
			}
		}
		else if (scroll > 0)
		{
			if (cam.fieldOfView >= minView)
			{
				cam.fieldOfView -= (10) * slideSpeed * 0.01f;
				if (cam.fieldOfView <= minView)
				{
					cam.fieldOfView = minView; //make sure it is not too far
				}
			}
		}

		if (transform.position.x > 30)
		{
			transform.position = new Vector3(30, transform.position.y, transform.position.z);
		}
		if (transform.position.x < -30)
		{
			transform.position = new Vector3(-30, transform.position.y, transform.position.z);
		}

		// Scales the y limit by field of view: at 90 the factor is 1 (±30), at 30 it is e ≈ 2.72
		// (±81.5), and at 120 it is e^-0.5 ≈ 0.61 (±18.2).
		float looseZoomLimit = Mathf.Exp((90 - cam.fieldOfView) / 60);
		if (transform.position.y > 30 * looseZoomLimit)
		{
			transform.position = new Vector3(transform.position.x, 30 * looseZoomLimit, transform.position.z);
		}
		if (transform.position.y < -30 * looseZoomLimit)
		{
			transform.position = new Vector3(transform.position.x, -30 * looseZoomLimit, transform.position.z);
		}

	}

}
