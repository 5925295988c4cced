/*
 * Drives the goose's board piece. The shared Dice button starts a roll, and Update turns the dice
 * result into a wrapped tile index and sends the NavMeshAgent there. Once the piece arrives, the
 * shared Next Player button passes the turn to the snake, or to the frog when snakeSkip is set.
 * The tile route is built in Start from nearby colliders stored by the number in their names, turn
 * state is held by the scene's TurnManager, and a stopped piece on a "Draw Card" trigger draws one
 * card per visit.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.AI;
using TMPro;
using UnityEngine.UI;

public class GoosePiece : MonoBehaviour
{
    Button diceButton;
    Button nextPlayerButton;

    /// <summary>
    /// Hidden until the piece reaches its target tile, then shown and made clickable.
    /// </summary>
    private CanvasGroup nextTurnContainer;
    public TMP_Text nextPlayerButtonText;

    public bool rollDice;
    public bool nextTurn;
    /// <summary>
    /// One draw per stay on a "Draw Card" trigger; reset when the piece leaves it.
    /// </summary>
    public bool drawAllowed = true;

    public int diceValue;
    public int moveVaule;

    public int currentTileIndex;
    /// <summary>
    /// Must already contain a slot for each tile number, since SortTiles assigns by index.
    /// </summary>
    public List<GameObject> tilePoints;

    public Dice dice = new Dice();

    public LayerMask innerTileLayer;
    public LayerMask outerTileLayer;
    public NavMeshAgent agent;

    /// <summary>
    /// Index after passing the end, e.g. 20 tiles, index 19, roll 3 gives 22, so the piece lands on
    /// index 2.
    /// </summary>
    public int overflowIndex;

    TurnManager tm;

    /// <summary>
    /// Non-null while a move is pending; Update checks arrival against it.
    /// </summary>
    private Transform target;



    void OnEnable()
    {


        // Found by name each time the piece is enabled; the objects must be active, as
        // GameObject.Find skips inactive ones.
        nextTurnContainer = GameObject.Find("Next Turn Container").GetComponent<CanvasGroup>();

        nextPlayerButton = GameObject.Find("Next Player Button").GetComponent<Button>();

        diceButton = GameObject.Find("Dice Button").GetComponent<Button>();

        nextPlayerButtonText = nextPlayerButton.GetComponentInChildren<TMP_Text>();




        // The buttons are shared with the other pieces, so OnDisable removes these listeners again
        // to keep disabled pieces from reacting.
        diceButton.onClick.AddListener(Roll);
        nextPlayerButton.onClick.AddListener(NextTurn);

        nextTurnContainer.alpha = 0;
        nextTurnContainer.interactable = false;

        tm.EnableUI();

    }

    void OnDisable()
    {
        nextPlayerButton.onClick.RemoveListener(NextTurn);
        nextPlayerButton = null;

        diceButton.onClick.RemoveListener(Roll);
        diceButton = null;



    }


    private void Awake()
    {
        // Set before OnEnable runs, which calls tm.EnableUI.
        tm = FindObjectOfType<TurnManager>();
    }
    void Start()
    {
        // Builds tilePoints from colliders within 500 units of the starting position.
        FindInnerTiles(transform.position, 500);
    }

    void Update()
    {
        if (rollDice == true)
        {

            // While output is 0, Roll is called again on each frame and the agent may move.
            if (dice.output == 0)
            {
                dice.Roll(diceValue);


                agent.isStopped = false;
            }

            else if (dice.output != 0)
            {
                moveVaule = dice.output;
                currentTileIndex += dice.output;

                // Once wrapped, the index is in range, so the following block also runs this frame
                // and clears dice.output.
                if (currentTileIndex >= tilePoints.Count)
                {
                    overflowIndex = currentTileIndex - tilePoints.Count;
                    currentTileIndex = overflowIndex;
                    SetDestination(tilePoints[currentTileIndex].transform.position);
                    target = tilePoints[currentTileIndex].transform;
                    rollDice = false;
                    tm.disableUI();



                }

                if (currentTileIndex < tilePoints.Count)
                {
                    SetDestination(tilePoints[currentTileIndex].transform.position);
                    target = tilePoints[currentTileIndex].transform;
                    // Output 0 marks the result as used, so the next roll starts fresh.
                    dice.output = 0;
                    rollDice = false;
                    tm.disableUI();



                }

            }






        }

        if (target != null)
        {

            // Arrival counts as being within 2 units of the target tile.
            if (Vector3.Distance(target.transform.position, transform.position) < 2)
            {

                agent.isStopped = true;

                nextTurnContainer.alpha = 1;
                nextTurnContainer.interactable = true;

                nextPlayerButtonText.text = "Press Here for next Player";


                if (nextTurn == true)
                {

                    // Marks the goose as done for this round, which GameStageRoll requires before
                    // resetting.
                    tm.gooseAction = true;
                    if (tm.snakeSkip == false)
                    {

                        
                        tm.turn = TurnManager.PlayerTurn.Snake;
                        nextTurn = false;



                    }

                    else
                    {
                        // A skipped snake is passed over: the turn goes to the frog, the skip is
                        // cleared, and the snake counts as having acted.
                        tm.turn = TurnManager.PlayerTurn.Frog;
                        tm.snakeSkip = false;
                        tm.snakeAction = true;
                        nextTurn = false;

                    }
                    // Clearing target ends the arrival check, and the agent is stopped before the
                    // next player moves.
                    target = null;
                    agent.isStopped = true;



                }





            }




        }






    }

    /// <summary>
    /// Stores the tile at the number between its name's parentheses, e.g. "Point (7)" goes to index
    /// 7. A name without a number in parentheses makes the parsing throw.
    /// </summary>
    void SortTiles(GameObject point)
    {

        string pointName = point.name;

        int numStartIndex = pointName.IndexOf("(") + 1;
        int numLength = pointName.IndexOf(")") - numStartIndex;
        string extractedNumber = pointName.Substring(numStartIndex, numLength);

        int index = int.Parse(extractedNumber);

        tilePoints[index] = point;



    }

    public void FindInnerTiles(Vector3 center, float radius)
    {
        // Looks only at colliders on outerTileLayer, and skips any tile already in the list.
        Collider[] hitColliders = Physics.OverlapSphere(center, radius, outerTileLayer);

        foreach (Collider item in hitColliders)
        {
            if (!tilePoints.Contains(item.gameObject))
            {
                SortTiles(item.gameObject);

            }
        }
    }



    void SetDestination(Vector3 destination)
    {


        agent.SetDestination(destination);




    }
    /// <summary>
    /// Called by the Dice button; Update performs the roll.
    /// </summary>
    public void Roll()
    {

        rollDice = true;



    }

    private void OnTriggerStay(Collider other)
    {
        // Requires a stopped agent, so tiles crossed during a move do not draw cards.
        if (other.tag == "Draw Card" && agent.isStopped == true && drawAllowed == true)
        {
            FindAnyObjectByType<EventCardDeck>().DrewItem();
            drawAllowed = false;



        }
    }

    private void OnTriggerExit(Collider other)
    {
        if (other.tag == "Draw Card" && drawAllowed == false)
        {
            // Allows drawing again after the piece leaves the card tile.
            drawAllowed = true;


        }
    }

    /// <summary>
    /// Called by the Next Player button; takes effect only after arrival.
    /// </summary>
    public void NextTurn()
    {
        nextTurn = true;
    }

    /// <summary>
    /// Passes the turn on just as pressing Next Player would, so a destroyed goose does not stall
    /// the rotation.
    /// </summary>
    void OnDestroy()
    {
        tm.gooseAction = true;

        if (tm.snakeSkip == false)
        {
            tm.turn = TurnManager.PlayerTurn.Snake;
            return;


        }

        else
        {
            tm.turn = TurnManager.PlayerTurn.Frog;
            tm.snakeSkip = false;
            tm.snakeAction = true;



            return;
        }
    }
}
