using UnityEngine;

/// <summary>
/// Drives the car's animator through one integer parameter, set from the vehicle state.
/// </summary>
public class VehicleAnimator : MonoBehaviour
{
	[SerializeField]
	private Animator animatorRef;

	private EVehicleState _vehicleState;

	public EVehicleState VehicleState {
		get { return _vehicleState; }
		set {
			_vehicleState = value;
			animatorRef.SetInteger ("vehiclestate", (int)_vehicleState);
		}
	}
}
