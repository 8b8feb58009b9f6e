/// <summary>
/// The player's guns. HUD buttons are tagged with these names.
/// </summary>
public enum GUN_TYPE
{
	MINIGUN,
	RPG_LAUNCHER,
	M4A1
}
