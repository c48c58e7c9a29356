/*
 * Checks two rules directly, with no scene: when a level counts as in time and how many stars it
 * scores, and how EventManager adds and removes listeners.
 */
using System;
using Xunit;

public class RuleTests
{
	[Fact]
	public void LevelIsInTimeOnlyWhenCompletedWithinTheRequiredTime ()
	{
		// Equal times count as in time; an unfinished level is never in time, even at 10 of 90
		// seconds, and scores 1 with its star taken.
		LevelBase exact = new LevelBase { LevelCompleted = true, TimeTakenToComplete = 90, TimeRequiredToComplete = 90 };
		LevelBase unfinished = new LevelBase { TimeTakenToComplete = 10, TimeRequiredToComplete = 90, StarTaken = true };
		Assert.Equal ((true, 2), (exact.IsLevelCompletedInTime, exact.StarAchievedCount));
		Assert.Equal ((false, 1), (unfinished.IsLevelCompletedInTime, unfinished.StarAchievedCount));
	}

	[Fact]
	public void EventManagerCallsEachListenerUntilUnregistered ()
	{
		int first = 0, second = 0;
		Action one = () => first++, two = () => second++;
		EventManager.Instance.RegisterEvent ("RuleTest", one);
		EventManager.Instance.RegisterEvent ("RuleTest", two);
		EventManager.Instance.ExecuteEvent ("RuleTest");
		EventManager.Instance.UnRegisterEvent ("RuleTest", one);
		EventManager.Instance.ExecuteEvent ("RuleTest");
		EventManager.Instance.ExecuteEvent ("NoSuchEvent");
		EventManager.Instance.UnRegisterEvent ("RuleTest", two);
		// one ran once, before its removal, and two ran twice; the unknown event changed neither.
		Assert.Equal ((1, 2), (first, second));
	}
}
