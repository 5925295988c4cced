/*
 * Picks which animal moves first in the next round. A random coin of 1, 2 or 3 selects the goose,
 * frog or snake, and a set skip flag sends that pick to the frog or goose and clears the flag.
 * GameManager then moves to the Roll stage.
 */
using UnityEngine;

public class GameStageChoosePlayer : GameStageManager
{
    public GameManager gm;
    public TurnManager tm;
    /// <summary>
    /// A positive value set in the Inspector forces that pick once. Any other positive value
    /// outside 1 to 3 matches no branch and stays set.
    /// </summary>
    [SerializeField] int coin;


    public void ChoosePlayer()
    {

        base.ChoosePlayer();

        if (gm == null)
        { Debug.LogError("ERROR IN GAME STAGE CHOOSE PLAYER SCRIPT! THERE IS NO TURN MANAGER IN SCENE PLEASE ADD THE SCRIPT TO THE MAIN PLAYER CAMARE. ");}


        // A coin at or below zero means no pick has been made yet. Random.Range(1, 4) picks 1, 2
        // or 3.
        if (coin <= 0)
        {
            coin = Random .Range(1, 4);
        }

        if (coin == 1)
        {
            if (tm.gooseSkip == false)
            {
                tm.turn = TurnManager.PlayerTurn.Goose;
            }
            else
            {
                tm.turn = TurnManager.PlayerTurn.Frog;
                tm.gooseSkip = false;
            }
            gm.turnList = TurnList.Roll;
            // Setting -1 stops the later coin checks in this call from matching, and makes the
            // next call draw again.
            coin = -1;
           

        }

        if (coin == 2)
        {
            if (tm.frogSkip == false)
            {
                tm.turn = TurnManager.PlayerTurn.Frog;
            }
            else
            {
                tm.turn = TurnManager.PlayerTurn.Goose;
                tm.frogSkip = false;
            }
            gm.turnList = TurnList.Roll;
            coin = -1;
           

        }

        if (coin == 3)
        {
            if (tm.snakeSkip == false)
            {
                tm.turn = TurnManager.PlayerTurn.Snake;
            }
            else
            {
                tm.turn = TurnManager.PlayerTurn.Frog;
                tm.snakeSkip = false;
            }
            gm.turnList = TurnList.Roll;
            coin = -1;
           

        }

    }
}
