/// <summary>Castle types (defText.txtCharacterName* order) whose buy info is drawn further left.</summary>
public enum Character_type
{
	CHARACTER_TYPE_VAGRANT = 5,		// the two four-stone castles, the widest texts
	CHARACTER_TYPE_ASSASSIN = 11,
}
