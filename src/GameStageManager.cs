/*
 * Base for the game stages. All four of its methods are empty, and GameStageChoosePlayer and
 * GameStageRoll hide them with same-named methods.
 */
using UnityEngine;

public class GameStageManager  
{

    public void ResetGame()
    {

    }

    public void ChoosePlayer()
    {

    }

    public void Roll()
    {

    }

    public void EndTurn()
    { 

    }


  
}
