/*
 * Counts elapsed seconds in a static float that starts at 0.5 and shows the whole-second value on
 * a text label each frame. Counting stops once Movement.health reaches 0.
 */
using TMPro;
using UnityEngine;

public class TimeManager : MonoBehaviour
{
    public static float time = 0.5f;
    public static int ActualTime;
    private bool IsAlive = true;

    public TMP_Text TimeDisplay;

    public void Start()
    {
        StartTimer();
    }

    public void Update()
    {
        DisplayTime();
        if (IsAlive)
        {
            StartTimer();
        }

        if (Movement.health <= 0)
        {
            IsAlive = false;
        }
    }

    public void DisplayTime()
    {
        ActualTime = (int)time;
        TimeDisplay.SetText(ActualTime.ToString());
    }

    public void StartTimer()
    {
        time += Time.deltaTime;
    }
}
