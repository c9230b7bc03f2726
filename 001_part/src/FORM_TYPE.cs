/// <summary>Popup state and scene of a world-play match (nPopupState is otherwise 0 or 4096).</summary>
public enum FORM_TYPE
{
	WORLD_PLAY_ING = 1,
	WORLD_PLAY_ING_RESULT,
}
