/// <summary>
/// The game's stages. GameManager runs the current one once per frame and starts by choosing a player.
/// </summary>
public enum TurnList {ChoicePlayer, Roll}
