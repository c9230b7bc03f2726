/// <summary>Notification ids beside SOUNT_ON (270) and SOUNT_OFF (271).</summary>
public class CtrlNotification
{
	public const int REPLAY_ON = 272;	// popup state of a replay (never entered)
}
