/*
 * Measures elapsed milliseconds from a start tick and supports pausing by freezing the elapsed
 * value. It divides elapsed time by an interval to produce frame numbers, and its static helpers
 * turn the clock or a given timer into cycling or back-and-forth frame indices.
 */
using System;

public class BKTimer
{

	public BKTimer(int i = 0)
	{
		initTime = getTick();
		if(i <= 0)
			i = 1;
		interval = i;
	}

    public void resetTimer(int i = 0)
    {
        initTime = getTick();
        if (i <= 0)
            i = 1;
        interval = i;
        lastCheckFrame = 0;
    }

	public void Pause()
	{
		if(!halt)
		{
			// haltTime keeps the elapsed time at the moment of pausing; Unpause moves initTime
			// forward by the paused span so elapsed time resumes from that value.
			haltTime = (int)(getTick() - initTime);
			halt = true;
		}
	}

	public void Unpause()
	{
		if(halt)
		{
			halt = false;
			initTime = getTick() - haltTime;
		}
	}

	public int GetTime()
	{
		if(halt)
			return haltTime;
		else
			return (int)(getTick() - initTime);
	}

	public void Reset()
	{
		initTime = getTick();
		halt = false;
		lastCheckFrame = 0;
	}

	public int getFrame()
	{
		return getInterval() / interval;
	}
	

	public static long getTick()
	{
		// DateTime ticks are 100 nanoseconds, so dividing by 10000 gives milliseconds.
		return DateTime.Now.Ticks / 10000;
	}

	public void setFrame(int f)
	{
		if(f < 0)
			f = 0;
		initTime = getTick() - interval * f;
	}

	public void setDelay(int d)
	{
		// Rebases initTime so the current frame number survives the change: at 500 ms with
		// interval 100 (frame 5), setDelay(50) makes elapsed 250, which is still frame 5.
		initTime = getTick() - getInterval() * d / interval;
		if(d <= 0)
			d = 1;
		interval = d;
	}

	
	private int getLeft()
	{
		return interval - getInterval() % interval;
	}

	/// <summary>
	/// Returns true once per frame advance; lastCheckFrame goes back to 0 on Reset and resetTimer.
	/// </summary>
	public bool isNextFrame()
	{
		int f = this.getFrame();
		if(f > lastCheckFrame)
		{
			lastCheckFrame = f;
			return true;
		} else
		{
			return false;
		}
	}

	public int getInterval()
	{
		if(halt)
			return haltTime;
		else
			return (int)(getTick() - initTime);
	}
	


	public static int getFrame(int min, int max, int delay)
	{
		return getFrame(min, max, delay, null);
	}

	public static int getFrame(int min, int max, int delay, BKTimer timer)
	{
		if(timer == null)
			return (int)((getTick()) / delay % (max - min + 1) + min);
		else
			return (int)(timer.getInterval() / delay % (max - min + 1) + min);
	}

	public static int getFrameLoop(int min, int max, int delay)
	{
		return getFrameLoop(min, max, delay, null);
	}

	public static int getFrameLoop(int min, int max, int delay, BKTimer timer)
	{
		// Goes back and forth between min and max: with min 0 and max 3 the period is 6 steps,
		// giving 0,1,2,3,2,1. max must exceed min, or the modulo divides by zero.
		if(timer == null)
			min = (int)((getTick()/ delay % ((max - min) * 2)) + min);
		else
			min = (int)(timer.getInterval() / delay % ((max - min) * 2) + min);
		if(min > max)
			return ((max - min) + max);
		else
			return min;
	
	}


	public int getDelay()
	{
		return interval;
	}

	public BKTimer getTimer()
	{
		return new BKTimer(interval) {
			initTime = initTime,
			haltTime = haltTime,
			halt = halt,
			lastCheckFrame = lastCheckFrame
		};
	}

	public bool IsPaused()
	{
		return halt;
	}

	
	private long initTime;
	public int haltTime;
	public int interval;
	private bool halt;
	private int lastCheckFrame;
}
