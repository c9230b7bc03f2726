using System.Threading;

/// <summary>
/// Lock guarding the clipping panels' scroll state between threads.
/// </summary>
public class CriticalSection
{
	object obj = new object();

	public void Enter()
	{
		Monitor.Enter(obj);
	}

	public void Leave()
	{
		Monitor.Exit(obj);
	}
}
