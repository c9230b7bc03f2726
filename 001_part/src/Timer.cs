/// <summary>
/// The game's name for BKTimer: the same millisecond frame timer with the lower-case API the
/// battle code calls. The static getFrame/getFrameLoop forms are BKTimer's and take a Timer.
/// </summary>
public class Timer : BKTimer
{
	public Timer(int i) : base(i)
	{
	}

	public void pause()
	{
		Pause();
	}

	public void resume()
	{
		Unpause();
	}

	public void reset()
	{
		Reset();
	}

	public bool isPause()
	{
		return IsPaused();
	}

	/// <summary>
	/// A copy in the same state, so another creature can take over this one's timing.
	/// </summary>
	public new Timer getTimer()
	{
		return (Timer)MemberwiseClone();
	}
}
