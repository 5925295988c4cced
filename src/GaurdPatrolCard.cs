/*
 * Miss-turn event card: when enabled it finds the TurnManager and shows the card's icon, then sets
 * the current player's skip flag.
 */
using TMPro;
using UnityEngine;

public class GaurdPatrolCard : MonoBehaviour
{
  public MissTurnCard _missTurnCard;

  public Renderer _renderer;

  public TurnManager _turnManager;

  void OnEnable()
  {
    _turnManager = FindObjectOfType<TurnManager>();
    _renderer.material.mainTexture = _missTurnCard.icon;
  }

  private void Update()
  {
    // Nulling the reference keeps this to one flag per enable; a None turn leaves it polling each
    // frame.
    if (_turnManager != null)
    {
      switch (_turnManager.turn)
      {
        case TurnManager.PlayerTurn.Frog:
          _turnManager.frogSkip = true;
          _turnManager = null;
          break;
        case TurnManager.PlayerTurn.Goose:
          _turnManager.gooseSkip = true;
          _turnManager = null;
          break;
        case TurnManager.PlayerTurn.Snake:
          _turnManager.snakeSkip = true;
          _turnManager = null;
          break;
      }
    }

  }

}
