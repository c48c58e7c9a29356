using System;

[Serializable]
public class LevelBase
{
	public float TimeRequiredToComplete;
	public float TimeTakenToComplete;
	public bool LevelCompleted;
	public bool StarTaken;

	public bool IsLevelCompletedInTime {
		get { return LevelCompleted && TimeTakenToComplete <= TimeRequiredToComplete; }
	}

	/// <summary>
	/// One star for each row of the result screen: completed, in time, star taken.
	/// </summary>
	public int StarAchievedCount {
		get { return (LevelCompleted ? 1 : 0) + (IsLevelCompletedInTime ? 1 : 0) + (StarTaken ? 1 : 0); }
	}
}
