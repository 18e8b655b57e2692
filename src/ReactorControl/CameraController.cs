using System;
using UnityEngine;
using UnityScript.Lang;

[Serializable]
public class CameraController : MonoBehaviour
{
	public CursorController cursorController;
	public float lookSpeed;
	public float verticalRange;
	public float horizontalRange;
	public float Smooth_coeff;
	private float xRotation;
	private float yRotation;
	private float xRotationV;
	private float yRotationV;
	private float smoothedXRotation;
	private float smoothedYRotation;
	public float fovNormal;
	public float fovFocus;
	public float focusSpeed;
	private float rotateSpeed;
	private bool forceMove;
	private Vector3 targetPos;
	public float shakeDuration;
	public float shakeAmount;
	private float currentShake;
	private float shakingTimer;
	private Vector3 startPos;
	private Camera cam;
	private bool cameraLocked;
	private bool lastState;
	private bool shaking;

	public virtual void Start()
	{
		cam = GetComponent<Camera>();
		Cursor.visible = false;
		Cursor.lockState = CursorLockMode.Locked;
	}

	/// <summary>
	/// Freezes mouse look and frees the cursor. Update then turns toward the point given to MoveTo
	/// and narrows the view. lastState records this for ResumeLastCamera.
	/// </summary>
	public virtual void LockCamera()
	{
		cursorController.Unlock();
		Cursor.lockState = CursorLockMode.None;
		cameraLocked = true;
		lastState = true;
	}

	public virtual void UnlockCamera()
	{
		cursorController.Lock();
		Cursor.lockState = CursorLockMode.Locked;
		cameraLocked = false;
		lastState = false;
	}

	/// <summary>
	/// Reapplies whichever of LockCamera and UnlockCamera ran last. lastState starts true, so
	/// before either call this locks.
	/// </summary>
	public virtual void ResumeLastCamera()
	{
		if (lastState)
			LockCamera();
		else
			UnlockCamera();
	}

	public virtual void Shake()
	{
		shaking = true;
		currentShake = shakeAmount;
		startPos = transform.localPosition;
	}

	public virtual void MoveTo(Vector3 pos)
	{
		targetPos = pos;
		// Aims 0.1 units below the given point.
		targetPos.y = targetPos.y - 0.1f;
	}

	public virtual void Update()
	{
		if (!cameraLocked)
		{
			yRotation = yRotation + Input.GetAxis("Mouse X") * lookSpeed;
			xRotation = xRotation - Input.GetAxis("Mouse Y") * lookSpeed;
			xRotation = Mathf.Clamp(xRotation, -verticalRange, verticalRange);
			// Yaw stays within horizontalRange of 180 degrees, which is 70 to 290 with the
			// defaults.
			yRotation = Mathf.Clamp(yRotation, 180 - horizontalRange, 180 + horizontalRange);
			smoothedXRotation = Mathf.SmoothDamp(smoothedXRotation, xRotation, ref xRotationV, Smooth_coeff);
			smoothedYRotation = Mathf.SmoothDamp(smoothedYRotation, yRotation, ref yRotationV, Smooth_coeff);
			transform.rotation = Quaternion.Euler(smoothedXRotation, smoothedYRotation, 0);
			// Zooms back out at focusSpeed degrees per second and stops exactly at fovNormal.
			// Going from 25 to 50 takes 0.5 s by default.
			if (cam.fieldOfView < fovNormal)
			{
				cam.fieldOfView = cam.fieldOfView + focusSpeed * Time.deltaTime;
				if (cam.fieldOfView > fovNormal)
					cam.fieldOfView = fovNormal;
			}
		}
		else
		{
			Quaternion targetRot = Quaternion.LookRotation(targetPos - transform.position);
			transform.rotation = Quaternion.Slerp(transform.rotation, targetRot, rotateSpeed * Time.deltaTime);
			// Syncs the free-look angles with the current facing, so unlocking resumes from here
			// instead of snapping back.
			yRotation = smoothedYRotation = transform.eulerAngles.y;
			xRotation = smoothedXRotation = transform.eulerAngles.x;
			if (cam.fieldOfView > fovFocus)
			{
				cam.fieldOfView = cam.fieldOfView - focusSpeed * Time.deltaTime;
				if (cam.fieldOfView < fovFocus)
					cam.fieldOfView = fovFocus;
			}
		}
		if (shaking)
		{
			transform.localPosition = startPos + UnityEngine.Random.insideUnitSphere * currentShake;
			shakingTimer = shakingTimer + Time.deltaTime;
			// The amplitude falls linearly to about zero over shakeDuration: 0.1 over 3 s loses
			// about 0.033 per second. The rest position is restored when the timer ends.
			currentShake = currentShake - shakeAmount / shakeDuration * Time.deltaTime;
			if (shakingTimer >= shakeDuration)
			{
				shakingTimer = 0;
				shaking = false;
				transform.localPosition = startPos;
			}
		}
	}

	public CameraController()
	{
		lookSpeed = 2f;
		verticalRange = 60f;
		horizontalRange = 110;
		Smooth_coeff = 0.1f;
		xRotation = 40;
		yRotation = 250;
		smoothedXRotation = 40;
		smoothedYRotation = 250;
		fovNormal = 50;
		fovFocus = 25;
		focusSpeed = 50;
		rotateSpeed = 5;
		targetPos = Vector3.zero;
		shakeDuration = 3;
		shakeAmount = 0.1f;
		lastState = true;
	}
}
