/*
 * Finish trigger that reveals a win screen. On enable it looks up the win container and end-game
 * button by name, hooks the button to quit the application and hides the screen; when a
 * Player-tagged collider enters, it shows the screen with a message naming the player whose turn
 * it is.
 */
using UnityEngine;
using UnityEngine.SocialPlatforms;
using UnityEngine.UI;
using Cinemachine;
using UnityEngine.Events;
using UnityEngine.EventSystems;
using TMPro;

public class EndZone : MonoBehaviour
{
    private TurnManager turnManager;
    Button endGameButton;
    CanvasGroup winScreenContainer;
    TMP_Text buttonText;
    private void OnEnable()
    {
        winScreenContainer = GameObject.Find("Win Screen Container").GetComponent<CanvasGroup>();
        endGameButton = GameObject.Find("End Game Button").GetComponent<Button>();
        endGameButton.onClick.AddListener(ExitGame);
        // The text is read from the button's own GameObject, not from a child.
        buttonText = endGameButton.GetComponent<TMP_Text>();
        winScreenContainer.alpha = 0;
        winScreenContainer.interactable = false;

    }
    void Awake()
    {
      // The TurnManager must sit on this same GameObject, since GetComponent only searches here.
      turnManager = GetComponent<TurnManager>();
    }

    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

    }

    private void OnTriggerEnter(Collider other)
    {
      if (other.tag == "Player")
      {
      switch (turnManager.turn)
      {
        case TurnManager.PlayerTurn.Frog:
           winScreenContainer.alpha = 1;
           winScreenContainer.interactable = true;
           buttonText.text = "Player One Won, press heree to quit game";
          break;
        case TurnManager.PlayerTurn.Goose:
          winScreenContainer.alpha = 1;
          winScreenContainer.interactable = true;
          buttonText.text = "Player Two Won, press heree to quit game";
          break;
        case TurnManager.PlayerTurn.Snake:
          winScreenContainer.alpha = 1;
          winScreenContainer.interactable = true;
          buttonText.text = "Player Three Won, press heree to quit game";
          break;
          // With turn None the win screen stays hidden.
          default:
           break;
      }
      }
    }
    public void ExitGame()
    {
     Application.Quit();
    }
}
