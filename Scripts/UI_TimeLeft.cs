/*
 * Shows a countdown as hours, minutes and seconds. SetTimeLeft starts the countdown and a 0.2
 * second refresh tick; Update redraws the labels each time the tick ends. At zero it shows 00 00
 * 00, stops refreshing, sends the mission a time-finished message and hides itself one second
 * later.
 */
using UnityEngine;
using System.Collections;

public class UI_TimeLeft : MonoBehaviour
{
    public UILabel labelTimeHour;
    public UILabel labelTimeMinute;
    public UILabel labelTimeSecond;

    private FlexibleTimeRegulator m_tTimeRegulator = new FlexibleTimeRegulator();
    private FlexibleTimeRegulator m_tUpdateTime = new FlexibleTimeRegulator();

    void Update()
    {
        if (m_tUpdateTime.IsTimeEnd())
        {
            m_tUpdateTime.ReEnableRegulator();
            UpdateTime();
        }
    }

    public void Hide()
    {
        gameObject.SetActiveRecursively(false);
    }

    public void SetTimeLeft(float time)
    {
        // Cancels a pending hide from an earlier countdown so a restarted timer stays visible;
        // stopping by name works because the hide is started by name.
        StopCoroutine("WaitingToHide");
        gameObject.SetActiveRecursively(true);
        m_tTimeRegulator.ResetPeriodTime(time);
        UpdateTime();
        m_tUpdateTime.ResetPeriodTime(0.2f);
    }

    private IEnumerator WaitingToHide(float time)
    {
        yield return new WaitForSeconds(time);
        Hide();
    }

    public void UpdateTime()
    {
        float rt = m_tTimeRegulator.GetLeftTime();
        if (rt <= 0)
        {
            labelTimeHour.text = "00";
            labelTimeMinute.text = "00";
            labelTimeSecond.text = "00";
            m_tUpdateTime.DisableRegulator();
            // WaitForSeconds counts scaled time, so the hide waits while time scale is 0.
            StartCoroutine("WaitingToHide", 1.0f);
            MessageDispatcher.Instance.DispatchMsg(-1, GameCtrl.GetInstance().m_MissionEntity.ID(),
                                                  FSMMessageType.Mission_TimeFinished);
            return;
        }
        rt = rt < 0 ? 0 : rt;
        long allTime = (long)rt;
        float less = rt - allTime;
        // Fractions above 0.1 round up: 59.5 shows as 00 01 00, while 59.05 shows as 00 00 59.
        if (less > 0.1f)
        {
            allTime += 1;
        }
        // For example, 3725 gives 3725 / 3600 = 1 hour, (3725 % 3600) / 60 = 2 minutes and 3725 %
        // 60 = 5 seconds, shown as 01 02 05.
        long hTime = allTime / 3600;
        long iTime = (allTime % 3600) / 60;
        long sTime = allTime % 60;
        // Values below 10 get a leading zero; hours above 99 show in full.
        if (hTime < 10)
        {
            labelTimeHour.text = "0" + hTime.ToString();
        }
        else
        {
            labelTimeHour.text = hTime.ToString();
        }
        if (iTime < 10)
        {
            labelTimeMinute.text = "0" + iTime.ToString();
        }
        else
        {
            labelTimeMinute.text = iTime.ToString();
        }
        if (sTime < 10)
        {
            labelTimeSecond.text = "0" + sTime.ToString();
        }
        else
        {
            labelTimeSecond.text = sTime.ToString();
        }
    }
}
