/// <summary>
/// Flight state in SC.gameState: Player waits in starting until UX switches to running.
/// </summary>
public enum GameStates {
	running,
	starting,
	paused,
	landed,
	crushed,
}
