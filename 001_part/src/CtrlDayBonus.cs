/// <summary>
/// Daily bonus screen of state 23 (gameSlotMachine). Nothing reaches that state, so the screen
/// has no content.
/// </summary>
public class CtrlDayBonus : CtrlScene
{
}
