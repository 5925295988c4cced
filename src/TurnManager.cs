/*
 * Tracks whose turn it is among three pieces and keeps the scene in step with it. A coroutine
 * started in Start re-applies the current turn each frame to which piece component is enabled and
 * where the camera points, while Update flags any missing piece to be skipped. The event cards
 * read turn and set the skip flags; EnableUI and disableUI show or hide the dice controls.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class TurnManager : MonoBehaviour
{
  private IEnumerator turnSystem;
  public CanvasGroup diceRoll;
  void OnEnable()
  {
    // Looked up by name, so the scene needs an active GameObject called Dice Container with a
    // CanvasGroup.
    diceRoll = GameObject.Find("Dice Container").GetComponent<CanvasGroup>();
  }
  void OnDisable()
  {

  }
  /// <summary>
  /// With None, the Turn loop and the cards change nothing.
  /// </summary>
  public enum PlayerTurn {None, Frog, Goose, Snake};
  public PlayerTurn turn;
  public Cinemachine.CinemachineVirtualCamera virtualCamera;
  public FrogPiece playerOne;
  public GoosePiece playerTwo;
  public SnakePiece playerThree;
  public FrogInformation playerOneInfo;
  public GooseInformation playerTwoInfo;
  public SnakeInformation playerThreeInfo;

    public bool frogAction, gooseAction, snakeAction;

    public bool frogSkip, gooseSkip, snakeSkip;

    void Awake()
    {
        // All pieces start disabled so none acts until Turn enables the current one; all three
        // must be assigned here.
        playerOne.enabled = false;
        playerTwo.enabled = false;
        playerThree.enabled = false;
    }
    void Start()
    {
            turnSystem = Turn();
            StartCoroutine(turnSystem);
 
    }

    // Update is called once per frame
    void Update()
    {
      // Unity's null check is also true for destroyed objects, so a removed piece is flagged to
      // skip every frame.
      if (playerOne == null)
      {
        frogSkip = true;
      }
      if (playerTwo == null)
      {
        gooseSkip = true;
      }
      if (playerThree == null)
      {
        snakeSkip = true;
      }
    }

    /// <summary>
    /// Re-applies every frame: it enables the current piece, disables the other two (a skipped piece
    /// included), and points the camera at the current piece.
    /// </summary>
    IEnumerator Turn()
    {
      while (true)
      {
        switch (turn)
        {
            case PlayerTurn.Frog:
           // A missing current piece leaves the other pieces and the camera as they were for that
           // frame.
           if (playerOne != null)
           {
            playerOne.enabled = true;
           if (playerThree != null)
           {
            playerThree.enabled = false;
           }
           if (playerTwo != null) playerTwo.enabled = false;
           virtualCamera.Follow = playerOne.transform;
           virtualCamera.LookAt = playerOne.transform;
           }
            break;
            case PlayerTurn.Goose:
            if (playerTwo != null)
           {
            playerTwo.enabled = true;
            if (playerOne != null)
           {
           playerOne.enabled = false;
           }           
            if (playerThree != null) playerThree.enabled = false;
           virtualCamera.Follow = playerTwo.transform;
           virtualCamera.LookAt = playerTwo.transform;
            }

            break;
            case PlayerTurn.Snake:
            if (playerThree != null)
           {
              if (playerTwo != null)
           {
                playerTwo.enabled = false;
           }
            if (playerOne != null) playerOne.enabled = false;
            playerThree.enabled = true;
           virtualCamera.Follow = playerThree.transform;
           virtualCamera.LookAt = playerThree.transform;
            }

            break;
        }

        yield return null;
      }
    }



  public void disableUI()
  {
    // Alpha 0 hides the dice controls and interactable false stops their input.
    diceRoll.alpha = 0;
    diceRoll.interactable = false;
  }

  public void EnableUI()
  {
    diceRoll.alpha = 1;
    diceRoll.interactable = true;
  }
}
