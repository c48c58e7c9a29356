using System;
using UnityEngine.UI;

/// <summary>
/// The rows of the result screen: 0 level completion, 1 time, 2 star pickup.
/// </summary>
[Serializable]
public class CResult
{
	public CLevelData[] levelData;

	[Serializable]
	public class CLevelData
	{
		public Image tick;
		public Text timeTaken;
		public Text timeRequired;
	}
}
