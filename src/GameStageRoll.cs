/*
 * Ends a round once the frog, goose and snake have all set their action flags. GameManager returns
 * to the ChoicePlayer stage, the turn is cleared, the three flags reset, and any assigned player
 * components are disabled.
 */
using UnityEngine;

public class GameStageRoll : GameStageManager
{
    public GameManager gm;
    public TurnManager tm;

    
     public void Roll()
    {
        if (tm.frogAction == true && tm.gooseAction == true && tm.snakeAction == true)
        {
            gm.turnList = TurnList.ChoicePlayer;
            tm.turn = TurnManager.PlayerTurn.None;
            tm.frogAction = false;
            tm.gooseAction = false;
            tm.snakeAction = false;

            if (tm.playerOne != null)
            {
                tm.playerOne.enabled = false;
            }

            if (tm.playerTwo != null)
            {
                tm.playerTwo.enabled = false;

            }

            if (tm.playerThree != null)
            {
                tm.playerThree.enabled = false;

            }



        }
    }
    
}
