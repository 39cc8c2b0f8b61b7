/*
 * Orbits the camera around a target Transform. Each LateUpdate turns right-drag and scroll input
 * into yaw, pitch and a desired distance, then eases the distance toward it. It then places the
 * camera on that orbit and aims it at the target, raised by a height offset.
 */
using UnityEngine;

public class MapEditorCameraControl : MonoBehaviour {
	static Transform _tMainCam;
	static public Vector3 MainCamRotation
	{
		get
		{
			// A value of -1 marks no override. Otherwise the yaw comes from the instance that
			// awoke most recently.
			if(MapEditorCameraControl.camRotationY != -1.0f)
			{
				return Vector3.up * MapEditorCameraControl.camRotationY;
			}

			return Vector3.up * _tMainCam.eulerAngles.y;
		}
	}
	
	public Transform _target;
	public Camera _camera;
	public float _mouseY;
	public float _heightOffset;
	
	const float DEAD_ZONE = 0.01f;
	
	// public parameters
	public float _farDistance = 12.0f;
	public float _nearDistance = 6.0f;
	public float _distance = 7.0f;
	public float _desireDistance = 12.0f;
	public float _mouseX = 30.0f;
	
	public float _mouseXSensitivity = 3.0f;
	public float _mouseYSensitivity = 3.0f;
	public float _mouseWheelSensityvity = 10.0f;
	
	public float _smoothTime = 0.05f;
	
	Transform _t;
	
	Vector3 _desirePos;
	Vector3 _pos;
	Vector3 _v;
	
	public static float camRotationY = -1.0f;
	
	void Awake()
	{
		_t = transform;
		_tMainCam = _t;
	}
	
	void Start()
	{
		_camera = GetComponent<Camera>();
		transform.rotation = Quaternion.Euler(0, 0, 0);
	}
	
	public void ForceUpdate()
	{
		// Resets the rotation and places the camera at once, without waiting for LateUpdate.
		Start();
		LateUpdate();
	}
	
	void LateUpdate()
	{
		if(null == _target)
			return;
		
		HandlePlayerInput();
		CalcDesirePosition();
		UpdatePosition();	
	}
	
	void HandlePlayerInput()
	{
		if(Input.GetMouseButton(1))
		{
			_mouseX += Input.GetAxis("Mouse X") * _mouseXSensitivity;
			_mouseY -= Input.GetAxis("Mouse Y") * _mouseYSensitivity;
		}
		
		float input = Input.GetAxis("Mouse ScrollWheel");
		if(input < -DEAD_ZONE || input > DEAD_ZONE)
		{
			// Scrolling works from the current distance: at 7, with scroll 0.1 and sensitivity 10,
			// it gives 6, kept within the near and far limits.
			_desireDistance = Mathf.Clamp(_distance - input * _mouseWheelSensityvity, _nearDistance, _farDistance);
		}
	}
	
	void CalcDesirePosition()
	{		
		// Mathf.SmoothStep eases the fraction 0.05 to about 0.007, so each frame closes under one
		// percent of the gap.
		_distance = Mathf.SmoothStep(_distance, _desireDistance, _smoothTime);
		
		_desirePos = CalcPosition(_mouseX, _mouseY, _distance);
	}
	
	Vector3 CalcPosition(float rotationX, float rotationY, float distance)
	{
		// Yaw 30 and pitch 0 put the camera this distance behind the target, turned 30 degrees
		// about the vertical axis.
		Vector3 direction = new Vector3(0, 0, -distance);
		Quaternion rotation = Quaternion.Euler(rotationY, rotationX, 0);

		Vector3 position = _target.position;

		Vector3 desirePos = position + rotation * direction;

		return desirePos;
	}
	
	void UpdatePosition()
	{
		Vector3 heightOffset = new Vector3(0, _heightOffset, 0);
		
		_t.position = _desirePos;
		_t.LookAt(_target.position + heightOffset);
	}
}
