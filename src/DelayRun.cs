/*
 * A countdown driven by Tick calls. The callback fires once, on the first tick that brings the
 * delay to zero or below.
 */
using System;

public class DelayRun
{
    float delay;
    Action<DelayRun> done;

    public DelayRun(float delay, Action<DelayRun> done)
    {
        this.delay = delay;
        this.done = done;
    }

    public void Tick(float deltaTime)
    {
        delay -= deltaTime;
        if (delay <= 0 && done != null)
        {
            Action<DelayRun> action = done;
            // Clearing done before the call stops later ticks, or a Tick from inside the callback,
            // from firing it again.
            done = null;
            action(this);
        }
    }
}
