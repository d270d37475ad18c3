using UnityEngine;

// Period timer on game time. A new or disabled regulator never ends.
public class FlexibleTimeRegulator
{
	protected float m_fPeriodTime;
	protected float m_fStartTime;
	protected bool m_bEnabled = false;

	protected virtual float CurrentTime()
	{
		return Time.time;
	}

	public virtual void ResetPeriodTime(float t)
	{
		m_fPeriodTime = t;
		m_fStartTime = CurrentTime();
		m_bEnabled = true;
	}

	/// <summary>
	/// Once ended, this stays true until ResetPeriodTime or ReEnableRegulator. A period of 2
	/// started at 10 ends at 12.
	/// </summary>
	public virtual bool IsTimeEnd()
	{
		return m_bEnabled && CurrentTime() - m_fStartTime >= m_fPeriodTime;
	}

	public void DisableRegulator()
	{
		m_bEnabled = false;
	}

	/// <summary>
	/// Restarts a full period using the last period length.
	/// </summary>
	public void ReEnableRegulator()
	{
		m_fStartTime = CurrentTime();
		m_bEnabled = true;
	}

	public float GetLeftTime()
	{
		// Clamped at 0 once the period has passed.
		return Mathf.Max(0f, m_fPeriodTime - (CurrentTime() - m_fStartTime));
	}
}

// Same on real time (runs while Time.timeScale is 0).
public class FlexibleRealTimeRegulator : FlexibleTimeRegulator
{
	protected override float CurrentTime()
	{
		return Time.realtimeSinceStartup;
	}
}

// Ends at once after ResetPeriodTime, then once every period.
public class FlexibleTimeRegulatorFirstTime : FlexibleTimeRegulator
{
	private bool m_bFirstTime;

	public override void ResetPeriodTime(float t)
	{
		base.ResetPeriodTime(t);
		m_bFirstTime = true;
	}

	/// <summary>
	/// Restarts the period on each true, so it fires once per period rather than every frame
	/// afterwards.
	/// </summary>
	public override bool IsTimeEnd()
	{
		if (m_bEnabled && (m_bFirstTime || base.IsTimeEnd()))
		{
			m_bFirstTime = false;
			m_fStartTime = CurrentTime();
			return true;
		}
		return false;
	}
}
