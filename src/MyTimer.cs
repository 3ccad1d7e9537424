using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Countdown of a whole number of seconds, once or repeating. OnTimeOut is called from Update of a
/// hidden "MyTimer" object (kept across scene loads), so it runs on the main thread and may touch
/// scene objects. StartTimer restarts a running timer; StopTimer and RequestStop cancel it without
/// calling OnTimeOut.
/// </summary>
public class MyTimer
{
    public delegate void Delegate_TimeOut();

    public Delegate_TimeOut OnTimeOut;

    private int interval;
    private bool repeat;
    private float startTime;

    private static List<MyTimer> runningTimers = new List<MyTimer>();
    private static TimerRunner runner = null;

    public MyTimer(int interval, bool repeat)
    {
        this.interval = interval;
        this.repeat = repeat;
    }

    public void StartTimer()
    {
        if (runner == null)
        {
            // A runner destroyed with everything else leaves no timer that could still fire.
            runningTimers.Clear();
            GameObject go = new GameObject("MyTimer");
            Object.DontDestroyOnLoad(go);
            runner = go.AddComponent<TimerRunner>();
        }
        startTime = Time.time;
        if (!runningTimers.Contains(this))
        {
            runningTimers.Add(this);
        }
    }

    public void StopTimer()
    {
        runningTimers.Remove(this);
    }

    /// <summary>
    /// Asks the timer to end; it is taken off at once, so a pending timeout no longer fires.
    /// </summary>
    public void RequestStop()
    {
        StopTimer();
    }

    private static void Tick()
    {
        foreach (MyTimer timer in runningTimers.ToArray())
        {
            if (Time.time - timer.startTime < timer.interval)
            {
                continue;
            }
            if (timer.repeat)
            {
                timer.startTime = Time.time;
            }
            else
            {
                runningTimers.Remove(timer);
            }
            if (timer.OnTimeOut != null)
            {
                timer.OnTimeOut();
            }
        }
    }

    private class TimerRunner : MonoBehaviour
    {
        void Update()
        {
            MyTimer.Tick();
        }
    }
}
