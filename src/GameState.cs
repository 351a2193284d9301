/// <summary>
/// What the game is doing: dealing cards (hands refresh and card input waits) or playing them.
/// </summary>
public enum GameState
{
    CardGenerating,
    PlayCard
}
