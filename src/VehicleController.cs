/*
 * Moves a vehicle along a spline, whose speed is eased up and pushed to the mover every 0.1
 * seconds. Once the spline ends, it drives under its own Update, where swipes turn it. Horizontal
 * swipes add 90 degrees left or right to a target yaw, and downward swipes add or remove 180
 * degrees; Update eases toward that yaw and drives forward at speed. Turns also set the animator
 * state, start skid trails and may play a skid sound.
 */
using UnityEngine;
using PigeonCoopToolkit.Effects.Trails;
using DG.Tweening;

public class VehicleController : MonoBehaviour {

	#region Private Attributes
	private Transform transformRef;
	#endregion

	#region Public Attributes
	public float turnSpeed = 100.0f;
	public float speed;
	public float fuelConsumption;
	#endregion

	#region Private Attributes
	private Vector2 firstPressPos;
	private Vector2 secondPressPos;
	private Vector3 turnAngle = Vector3.zero;
	private Vector2 currentSwipe;
	private bool bAdd = true;
	#endregion

	#region Inspector Attributes
	[SerializeField]
	private VehicleAnimator vehicleAnimatorRef;
	[SerializeField]
	private SWS.splineMove vehicleSplineMoveRef;
	[SerializeField]
	private GameObject smokeObj;
	[SerializeField]
	private Trail[] skidMarksRef;
	#endregion

	#region Private Attributes
	private Camera camRef;
	#endregion

	#region Public Attributes
	public bool TouchEnable = true;
	#endregion

	#region Private Methods
	void Start()
	{
		transformRef = this.transform;	
		turnAngle = transformRef.eulerAngles;

		camRef = Camera.main;
		if (camRef == null) {
			Debug.Log ("Cam is NULL");
		}
		if (speed == 0) {
			Debug.Log ("Speed is 0");
		}
		if (vehicleAnimatorRef == null) {
			Debug.Log ("Obj is NULL");
		}
		if (vehicleSplineMoveRef == null) {
			Debug.Log ("Obj is NULL");
		} else {
			// The spline mover stays off until FollowSpline enables it.
			vehicleSplineMoveRef.enabled = false;
		}
		if (smokeObj == null) {
			Debug.Log ("Obj is NULL");
		}
		if (skidMarksRef == null) {
			Debug.Log ("Obj is NULL");
		} else {
			SetSkidmarks (false);
		}
		// In the menu state Update does not run; VehicleSplineReached re-enables this component.
		if (GameManager.Instance.GameState == EGameState.GAME_STATE_MENU) {
			this.enabled = false;
		} else {
			this.enabled = true;
		}
	}
	public void SetSkidmarks(bool _enable)
	{
		for (int i = 0; i < skidMarksRef.Length; i++) {
			skidMarksRef [i].Emit = _enable;
		}
	}
	#endregion

	#region Public Methods
	public EVehicleState AnimState { 
		get{ return vehicleAnimatorRef.VehicleState;} 
		set{ vehicleAnimatorRef.VehicleState = value;
		}
	}
	public void FollowSpline()
	{
		smokeObj.SetActive (true);
		vehicleSplineMoveRef.enabled = true;
		vehicleSplineMoveRef.StartMove ();
		// Tweens the mover's speed field to 35 over 3 seconds, while IncrementSpeed passes the
		// current value to ChangeSpeed every 0.1 seconds.
		DOTween.To (() => vehicleSplineMoveRef.speed, x => vehicleSplineMoveRef.speed = x, 35, 3).Play();
		InvokeRepeating ("IncrementSpeed", 0.0f, 0.1f);
	}
	public void PauseSpline()
	{
		vehicleSplineMoveRef.Pause (0);
		CancelInvoke ("IncrementSpeed");
	}
	public void ResumeSpline()
	{
		vehicleSplineMoveRef.Resume ();
		InvokeRepeating ("IncrementSpeed",0.0f,0.1f);
	}
	private void IncrementSpeed()
	{
		vehicleSplineMoveRef.ChangeSpeed (vehicleSplineMoveRef.speed);
	}
	public void VehicleSplineReached()
	{
		CancelInvoke ("IncrementSpeed");
		vehicleSplineMoveRef.Stop ();
		vehicleSplineMoveRef.enabled = false;

		// Hands control to Update when the path ends, then notifies listeners.
		this.enabled = true;
		EventManager.Instance.ExecuteEvent ("VehicleSplineReached");
	}
	public void SlowSpeedDown()
	{
		// Update reads speed every frame, so this 2-second tween to 10 slows the vehicle
		// gradually.
		DOTween.To (() => speed, x => speed= x, 10, 2).Play();
	}
	#endregion 

	#region Unity Functions
	void Update()
	{
		if (GameManager.Instance.GameState == EGameState.GAME_STATE_GAMEPLAY || GameManager.Instance.GameState == EGameState.GAME_STATE_HIDEOUT_ENTER) {
			// Only the first touch is read; a swipe runs from its Began position to its Ended
			// position.
			if (TouchEnable && Input.touches.Length > 0) {
				Touch touch = Input.GetTouch (0);

				if (touch.phase == TouchPhase.Began) {
					firstPressPos = new Vector2( touch.position.x, touch.position.y);
				}
				if (touch.phase == TouchPhase.Ended) {
					secondPressPos = new Vector2 (touch.position.x, touch.position.y);
					currentSwipe = new Vector3 (secondPressPos.x - firstPressPos.x, secondPressPos.y - firstPressPos.y);

					currentSwipe.Normalize ();

					// Equal press positions mean a tap, which is ignored.
					if (secondPressPos != firstPressPos) {
						// The larger component picks the axis: (-100, 30) is horizontal and turns
						// left, while (20, -80) is a downward U-turn; upward swipes do nothing.
						if (Mathf.Abs (currentSwipe.x) > Mathf.Abs (currentSwipe.y)) {
							if (currentSwipe.x < 0) {
								turnAngle += new Vector3 (0.0f, -90f, 0.0f);
								this.AnimState = EVehicleState.VEHICLE_STATE_TURN_LEFT_START;
								SetSkidmarks (true);

								//sfx
								if (PlayerPrefsPlus.Instance.GetBool (EKeys.KEY_SFX.ToString ())) {
									// Random.Range(0, 2) yields 0 or 1, choosing one of two
									// consecutive skid sounds from GAME_SFX_CARSKIDS_0.
									int randNo = UnityEngine.Random.Range (0, 2) + (int)EGameSfx.GAME_SFX_CARSKIDS_0;
									SoundManager.Instance.PlaySfxSound (EAudioSource.AUDIO_SOURCE_GAME, (EGameSfx)randNo);
								}
							} else {
								turnAngle += new Vector3 (0.0f, 90f, 0.0f);
								this.AnimState = EVehicleState.VEHICLE_STATE_TURN_RIGHT_START;
								SetSkidmarks (true);
								//sfx
								if (PlayerPrefsPlus.Instance.GetBool (EKeys.KEY_SFX.ToString ())) {
									int randNo = UnityEngine.Random.Range (0, 2) + (int)EGameSfx.GAME_SFX_CARSKIDS_0;
									SoundManager.Instance.PlaySfxSound (EAudioSource.AUDIO_SOURCE_GAME, (EGameSfx)randNo);
								}
							}
						} else {
							if (currentSwipe.y < 0) {
								// bAdd alternates adding and subtracting 180, so repeated U-turns
								// swing the yaw 0, 180, 0 instead of growing, and alternate the
								// left and right animations.
								if (bAdd) {
									turnAngle += new Vector3 (0.0f, 180f, 0.0f);
									bAdd = false;
									this.AnimState = EVehicleState.VEHICLE_STATE_UTURN_LEFT_START;

								} else {
									turnAngle -= new Vector3 (0.0f, 180f, 0.0f);
									bAdd = true;
									this.AnimState = EVehicleState.VEHICLE_STATE_UTURN_RIGHT_START;
								}
								SetSkidmarks (true);

								//sfx
								if (PlayerPrefsPlus.Instance.GetBool (EKeys.KEY_SFX.ToString ())) {
									int randNo = UnityEngine.Random.Range (0, 2) + (int)EGameSfx.GAME_SFX_CARSKIDS_0;
									SoundManager.Instance.PlaySfxSound (EAudioSource.AUDIO_SOURCE_GAME, (EGameSfx)randNo);
								}
							}
						} 
					}
				}
			} 
			// Within 5 degrees the rotation snaps to the target; otherwise Lerp's fraction is
			// turnSpeed*deltaTime, which at 100 and 60 fps is about 1.67, clamped to 1.
			if (Mathf.Abs (Mathf.DeltaAngle (transformRef.eulerAngles.y, turnAngle.y)) > 5) {
				transformRef.rotation = Quaternion.Lerp (transformRef.rotation, Quaternion.Euler (turnAngle), Time.deltaTime * (turnSpeed));
			} else {
				transformRef.rotation = Quaternion.Euler (turnAngle);
			}	
			// Translate is in local space by default, so the vehicle moves along its facing at
			// speed units per second.
			transformRef.Translate (Vector3.forward * speed * Time.deltaTime);
		}
	}

	#endregion
}
