/*
 * Damage event card: on enable it finds the TurnManager and shows the card's icon, then the
 * current player takes damage once.
 */
using System.Security.Cryptography.X509Certificates;
using UnityEngine;

public class PitFallCard : MonoBehaviour
{
  public DamageCard _damageCard;
  public Renderer _renderer;
  public TurnManager _turnManager;
  void OnEnable()
  {
    _turnManager = FindObjectOfType<TurnManager>();
    _renderer.material.mainTexture = _damageCard.icon;
  }
  
  private void Update()
  {
    // Cleared after one hit, so the damage applies once per enable; under turn None it keeps
    // polling each frame.
    if (_turnManager != null)
    {
      switch (_turnManager.turn)
      {
        case TurnManager.PlayerTurn.Frog:
        // The DamageCard's healAmount field is the amount passed to TakeDamage.
        _turnManager.playerOneInfo.TakeDamage(_damageCard.healAmount);
        _turnManager = null;
        break;
        case TurnManager.PlayerTurn.Goose:
        _turnManager.playerTwoInfo.TakeDamage(_damageCard.healAmount);
        _turnManager = null;
        break;
        case TurnManager.PlayerTurn.Snake:
        _turnManager.playerThreeInfo.TakeDamage(_damageCard.healAmount);
        _turnManager = null;
        break;
      }
    }
  }
}
