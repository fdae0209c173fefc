/// <summary>
/// The screen the player is on; also the index of that screen's popup in DGGamePlayer.
/// </summary>
public enum GameState
{
	LOGIN = 0,
	MAIN = 1,
	GAME = 2,
}
