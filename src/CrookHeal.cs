/*
 * Heal event card: on enable it finds the TurnManager and displays the card's icon, then heals the
 * current player once by healAmount.
 */
using System.Security.Cryptography.X509Certificates;
using UnityEngine;

public class CrookHeal : MonoBehaviour
{
  public HealCard _healCard;
  public Renderer _renderer;
  public TurnManager _turnManager;
  void OnEnable()
  {
    _turnManager = FindObjectOfType<TurnManager>();
    _renderer.material.mainTexture = _healCard.icon;
  }
  
  private void Update()
  {
    // After one heal the reference is nulled, so it fires once per enable; with turn None it keeps
    // polling each frame until a player's turn comes.
    if (_turnManager != null)
    {
      switch (_turnManager.turn)
      {
        case TurnManager.PlayerTurn.Frog:
        _turnManager.playerOneInfo.HealHealth(_healCard.healAmount);
        _turnManager = null;
        break;
        case TurnManager.PlayerTurn.Goose:
        _turnManager.playerTwoInfo.HealHealth(_healCard.healAmount);
        _turnManager = null;
        break;
        case TurnManager.PlayerTurn.Snake:
        _turnManager.playerThreeInfo.HealHealth(_healCard.healAmount);
        _turnManager = null;
        break;
      }
    }
  }
}
