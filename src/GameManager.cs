/*
 * Drives the game stages: Awake builds the choose-player and roll stage objects and gives each
 * this manager and the scene's TurnManager, then a coroutine calls the current stage's method once
 * per frame, chosen by turnList.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class GameManager : MonoBehaviour
{

    private TurnManager turnManager;

    private GameStageChoosePlayer _gameStageChoose;
    public GameStageRoll _gameStageRoll;

    public TurnList turnList;


    void Awake()
    {
        turnManager = FindObjectOfType<TurnManager>();
        _gameStageChoose = new GameStageChoosePlayer();
        _gameStageRoll = new GameStageRoll();
        _gameStageChoose.gm = this;
        _gameStageChoose.tm = turnManager;
        _gameStageRoll.gm = this;
        _gameStageRoll.tm= turnManager;
    }
    void Start()
    {
        StartCoroutine(GameStages());
    }

    void Update()
    {
        
    }

    IEnumerator GameStages()
    {
        while (true)
        {
        // Changing turnList switches stage from the next frame; values without a case run nothing.
        switch (turnList)
        {
            case TurnList.ChoicePlayer:
                _gameStageChoose.ChoosePlayer();
                break;
            case TurnList.Roll:
                _gameStageRoll.Roll();
                break;
        }
        yield return null;
        }
    }
}
