using UnityEngine;
using Xunit;

public class RegulatorTests : GameTest
{
	[Fact]
	public void PeriodsEndOnTheirClockAndNeverWhileDisabled()
	{
		FlexibleTimeRegulator game = new FlexibleTimeRegulator();
		FlexibleRealTimeRegulator real = new FlexibleRealTimeRegulator();
		FlexibleTimeRegulatorFirstTime first = new FlexibleTimeRegulatorFirstTime();
		Assert.False(game.IsTimeEnd());
		game.ResetPeriodTime(1);
		real.ResetPeriodTime(1);
		first.ResetPeriodTime(1);
		Assert.True(first.IsTimeEnd());
		Assert.False(first.IsTimeEnd());
		GameCtrl.SetTimeScale(0);
		EngineHost.Wait(1.1f);
		Assert.False(game.IsTimeEnd());
		Assert.True(real.IsTimeEnd());
		GameCtrl.RecoverTimeScale();
		EngineHost.Wait(1.1f);
		Assert.True(game.IsTimeEnd());
		Assert.True(first.IsTimeEnd());
		game.DisableRegulator();
		EngineHost.Wait(2);
		Assert.False(game.IsTimeEnd());
		game.ReEnableRegulator();
		Assert.Equal(1f, game.GetLeftTime(), 2);
		EngineHost.Wait(1.1f);
		Assert.True(game.IsTimeEnd());
	}
}
