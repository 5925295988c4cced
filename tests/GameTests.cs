/*
 * xUnit tests that load the scenes built in host/Scenes.cs and drive them with Engine.Step,
 * pressing keys, clicking buttons and setting the game scripts' fields directly to check picks,
 * turns, movement, cards, health and the win screen. Each test starts with Load, which registers
 * the scenes, runs one frame so the requested scene replaces the old objects, seeds the random
 * generator and, for Level 1, sets the first coin. Objects are rebuilt on every load, so the
 * helpers find TurnManager, buttons and tiles again on each call instead of keeping them. Time is
 * counted in frames of 0.1 s, so Wait(0.3f) runs three.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using TMPro;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using UnityEngine.UIElements;
using Xunit;
using Object = UnityEngine.Object;
using Random = UnityEngine.Random;
using Turn = TurnManager.PlayerTurn;

// The engine's state is static, so the tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class GameTests
{
    const float Frame = 0.1f;

    /// <summary>
    /// Listed in the order that OrderBy gives them, which the round test compares against.
    /// </summary>
    static readonly Turn[] Turns = { Turn.Frog, Turn.Goose, Turn.Snake };

    static TurnManager Tm => Object.FindObjectOfType<TurnManager>();

    static void Load(string scene)
    {
        Scenes.Register();
        SceneManager.scenes["Empty"] = () => { };
        SceneManager.LoadScene(scene);
        // The scene loads at the end of this one frame and its new components get Awake and
        // OnEnable, but Start waits for the next step, so tests follow Load with Wait(0.2f).
        Engine.Step(Frame);
        // Repeatable rolls; the tests assert what follows from the roll that was made.
        Random.InitState(3);
        // The first pick is Frog; later picks are random.
        if (scene == "Level 1") SetCoin(2);
    }

    /// <summary>Sets the coin of the next pick, as the inspector can: 2 picks Frog, or Goose if Frog is skipped.</summary>
    static void SetCoin(int coin)
    {
        var gm = Object.FindObjectOfType<GameManager>();
        // The coin lives on the object in GameManager's private _gameStageChoose field, so the
        // field is read by reflection and Set writes the coin on that object.
        Scenes.Set(typeof(GameManager).GetField("_gameStageChoose", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(gm), "coin", coin);
    }

    /// <summary>Clears the "Draw Card" tiles, so that no card drawn on a random roll changes the flow under test.</summary>
    static void NoDraws()
    {
        // Only tile objects carry colliders with this tag; setting a collider's tag changes its
        // object's tag.
        foreach (var tile in Object.FindObjectsOfType<Collider>().Where(c => c.tag == "Draw Card")) tile.tag = "Untagged";
    }

    static void Wait(float seconds)
    {
        // seconds / Frame is rounded, so a float quotient such as 2.9999 still gives 3 frames;
        // Wait(5.2f) runs 52.
        for (int i = 0; i < Math.Round(seconds / Frame); i++) Engine.Step(Frame);
    }

    static void Click(string name)
    {
        // Find returns null for a missing or inactive object, so a wrong name fails the test with
        // a NullReferenceException.
        var button = GameObject.Find(name).GetComponent<Button>();
        Assert.True(button.IsInteractable(), name);
        button.onClick.Invoke();
        // Three frames after each click, the same pause the host takes after a key or click.
        Wait(0.3f);
    }

    static CanvasGroup Group(string name) => GameObject.Find(name).GetComponent<CanvasGroup>();

    static Vector3 Tile(int index) => GameObject.Find($"Tile ({index})").transform.position;

    /// <summary>
    /// dynamic lets the tests read the fields of the three different piece types through one
    /// helper.
    /// </summary>
    static dynamic Piece(Turn turn) => turn == Turn.Frog ? Tm.playerOne : turn == Turn.Goose ? Tm.playerTwo : Tm.playerThree;

    static dynamic Info(Turn turn) => turn == Turn.Frog ? Tm.playerOneInfo : turn == Turn.Goose ? Tm.playerTwoInfo : Tm.playerThreeInfo;

    static bool[] Enabled => new bool[] { Tm.playerOne.enabled, Tm.playerTwo.enabled, Tm.playerThree.enabled };

    /// <summary>Rolls the current piece's dice, waits for it to arrive, and passes the turn on.</summary>
    static void PlayTurn()
    {
        Click("Dice Button");
        // 80 frames at the agent's 3.5 units per second cover 28 units, more than a five-tile roll
        // of 25.
        Wait(8);
        Assert.Equal("Press Here for next Player", GameObject.Find("Next Player Text").GetComponent<TMP_Text>().text);
        Click("Next Player Button");
    }

    /// <summary>Shows the card during the given turn for three frames, as a draw does.</summary>
    static void Show(Type card, Turn turn)
    {
        // The turn is set directly, and the card is activated on its own, with no roll or draw
        // before it.
        Tm.turn = turn;
        // includeInactive is needed, because every card object stays inactive until it is shown.
        var shown = Object.FindObjectsOfType<MonoBehaviour>(true).First(m => m.GetType() == card).gameObject;
        // Activation calls Awake and OnEnable at once; the three frames that follow run its Start
        // and Update, and SetActive(false) sends OnDisable.
        shown.SetActive(true);
        Wait(0.3f);
        shown.SetActive(false);
    }

    /// <summary>Shows each card during each turn and checks the current player's health before and after.</summary>
    static void ShowEach(Type[] cards, int before, int after)
    {
        foreach (var card in cards)
            foreach (var turn in Turns)
            {
                Info(turn).health = before;
                Show(card, turn);
                Assert.Equal(after, (int)Info(turn).health);
            }
    }

    [Fact]
    public void StartMenuLoadsLevelOneOnSpaceOrTheStartGameButton()
    {
        Load("Start Menu");
        // Update reads the key in this step, and the scene it asks for loads at the end of the
        // same step.
        Engine.Press(KeyCode.Space);
        Engine.Step(Frame);
        Assert.Equal("Level 1", SceneManager.GetActiveScene().name);

        Load("Start Menu");
        Click("Start Game Button");
        Assert.Equal("Level 1", SceneManager.GetActiveScene().name);
    }

    [Fact]
    public void RoundEndsOnceFrogGooseAndSnakeHaveActedAndANewPickFollows()
    {
        Load("Level 1");
        NoDraws();
        Wait(0.2f);
        Assert.Equal(Turn.Frog, Tm.turn);
        PlayTurn();
        PlayTurn();
        Assert.Equal(Turn.Snake, Tm.turn);
        Click("Dice Button");
        Wait(8);
        // Invoked without Click's three frames, so the state is checked one frame after the
        // hand-over, before the next pick runs.
        GameObject.Find("Next Player Button").GetComponent<Button>().onClick.Invoke();
        Engine.Step(Frame);

        Assert.Equal(Turn.None, Tm.turn);
        Assert.False(Tm.frogAction || Tm.gooseAction || Tm.snakeAction);
        Assert.Equal(new[] { false, false, false }, Enabled);
        Wait(0.3f);
        Assert.NotEqual(Turn.None, Tm.turn);
        Assert.Equal(TurnList.Roll, Object.FindObjectOfType<GameManager>().turnList);

        // Over the rounds, the coin picks each piece to go first.
        var firsts = new HashSet<Turn>();
        for (int i = 0; i < 20; i++)
        {
            // Marking all three as done forces a new round, and its pick, every 0.3 s.
            Tm.frogAction = Tm.gooseAction = Tm.snakeAction = true;
            Wait(0.3f);
            firsts.Add(Tm.turn);
        }
        Assert.Equal(Turns, firsts.OrderBy(t => t));
    }

    [Fact]
    public void ChoosePlayerPassesASkippedFrogOnceAndClearsItsFlag()
    {
        Load("Level 1");
        Tm.frogSkip = true;
        Wait(0.2f);
        Assert.Equal(Turn.Goose, Tm.turn);
        Assert.False(Tm.frogSkip);
        Assert.Equal(new[] { false, true, false }, Enabled);
    }

    [Fact]
    public void DiceButtonRollsAndThePieceWalksThatManySortedTiles()
    {
        Load("Level 1");
        Wait(0.2f);
        var frog = Tm.playerOne;
        Assert.Equal(new[] { true, false, false }, Enabled);
        Assert.Equal(frog.transform, Object.FindObjectOfType<Cinemachine.CinemachineVirtualCamera>().Follow);
        Assert.Equal(Enumerable.Range(0, 20).Select(i => $"Tile ({i})"), frog.tilePoints.Select(t => t.name));

        Click("Dice Button");
        Assert.Equal(0, Group("Dice Container").alpha);
        Assert.False(GameObject.Find("Dice Button").GetComponent<Button>().IsInteractable());
        // Random.Range's max is exclusive, so a roll between 1 and 5 is expected here.
        Assert.InRange(frog.moveVaule, 1, 5);
        Wait(8);
        Assert.Equal(frog.moveVaule, frog.currentTileIndex);
        Assert.True(Vector3.Distance(Tile(frog.moveVaule), frog.transform.position) < 2);
    }

    [Fact]
    public void AMovePastTheLastTileWrapsToTheStart()
    {
        Load("Level 1");
        Wait(0.2f);
        var frog = Tm.playerOne;
        // From Tile (19) a roll of r ends on 19 + r − 20 = r − 1, so a roll of 3 stops on Tile
        // (2).
        frog.currentTileIndex = 19;
        frog.transform.position = Tile(19);
        Click("Dice Button");
        Wait(30);
        Assert.Equal(frog.moveVaule - 1, frog.currentTileIndex);
        Assert.True(Vector3.Distance(Tile(frog.moveVaule - 1), frog.transform.position) < 2);
    }

    [Fact]
    public void NextPlayerButtonPassesTheTurnToTheNextPiece()
    {
        Load("Level 1");
        NoDraws();
        Wait(0.2f);
        // The hand-over button stays locked until the current piece has rolled.
        Assert.False(GameObject.Find("Next Player Button").GetComponent<Button>().IsInteractable());
        PlayTurn();
        Assert.Equal(Turn.Goose, Tm.turn);
        Assert.Equal(new[] { false, true, false }, Enabled);
        Assert.Equal(Tm.playerTwo.transform, Object.FindObjectOfType<Cinemachine.CinemachineVirtualCamera>().Follow);
        PlayTurn();
        Assert.Equal(Turn.Snake, Tm.turn);
    }

    [Fact]
    public void HandOversPassASkippedPieceAndOnlyTheCurrentPieceRolls()
    {
        Load("Level 1");
        NoDraws();
        Wait(0.2f);
        Tm.gooseSkip = true;
        PlayTurn();
        Assert.Equal(Turn.Snake, Tm.turn);
        Assert.True(Tm.gooseAction);
        Assert.False(Tm.gooseSkip);
        Assert.Equal(new[] { false, false, true }, Enabled);
        var frogAt = Tm.playerOne.transform.position;
        Click("Dice Button");
        // The frog is disabled during the snake's turn, so the snake's roll must leave it where it
        // was.
        Assert.Equal(frogAt, Tm.playerOne.transform.position);

        Wait(8);
        Tm.frogSkip = true;
        // Snake is the last to act, so this click ends the round, and the pick that follows runs
        // with the coin at 2 and Frog's skip flag raised.
        SetCoin(2);
        Click("Next Player Button");
        Assert.Equal(Turn.Frog, Tm.turn);
        Assert.False(Tm.frogSkip);

        Tm.snakeSkip = true;
        PlayTurn();
        PlayTurn();
        Assert.Equal(Turn.Frog, Tm.turn);
        Assert.False(Tm.snakeSkip);
    }

    [Fact]
    public void APieceStoppedOnADrawTileDrawsOneCardThatIsDiscardedAfterFiveSeconds()
    {
        Load("Level 1");
        Wait(0.2f);
        var deck = Object.FindObjectOfType<EventCardDeck>();
        NoDraws();
        Click("Dice Button");
        // The rolled tile becomes a draw tile before the piece gets there.
        GameObject.Find($"Tile ({Tm.playerOne.currentTileIndex})").tag = "Draw Card";
        // Steps until the hand-over container shows, at most 100 frames, so the test does not rest
        // on how long the walk takes.
        for (int i = 0; i < 100 && Group("Next Turn Container").alpha == 0; i++) Engine.Step(Frame);
        Wait(0.2f);
        var card = deck.selectedCard;
        Assert.NotNull(card);
        Assert.True(card.activeSelf);
        // Both names come from the card's type: Card names the object and Icon names its texture.
        Assert.Equal(card.name, card.GetComponent<Renderer>().material.mainTexture.name);

        // 52 frames, just past the five seconds a drawn card stays.
        Wait(5.2f);
        Assert.Null(deck.selectedCard);
        Assert.False(card.activeSelf);
        Wait(6);
        Assert.Null(deck.selectedCard);

        // Each discard shrinks the deck, and a draw picks only from the 14 cards left; the empty deck is refilled.
        for (int i = 0; i < 14; i++)
        {
            deck.DrewItem();
            Assert.True(deck.selectedCard.activeSelf);
            deck.DiscardCard();
        }
        Engine.Step(Frame);
        deck.DrewItem();
        Assert.True(deck.selectedCard.activeSelf);
    }

    [Fact]
    public void HealCardsHealTheCurrentPlayerUpToMaxHealth()
    {
        Load("Level 1");
        Wait(0.2f);
        ShowEach(Scenes.HealCards, 5, 7);
        // 9 plus a heal of 2 is capped at the maximum of 10.
        Tm.playerOneInfo.health = 9;
        Show(typeof(CakeHeal), Turn.Frog);
        Assert.Equal(10, Tm.playerOneInfo.health);
    }

    [Fact]
    public void DamageCardsDamageTheCurrentPlayerAndAPieceAtZeroIsRemovedAndPassedBy()
    {
        Load("Level 1");
        Wait(0.2f);
        // Each damage card takes 3, so 10 drops to 7.
        ShowEach(Scenes.DamageCards, 10, 7);

        foreach (var (turn, next) in new[] { (Turn.Goose, Turn.Snake), (Turn.Snake, Turn.Frog), (Turn.Frog, Turn.Goose) })
        {
            Load("Level 1");
            NoDraws();
            Wait(0.2f);
            // A damage of 3 brings this piece to 0, which removes it and hands the turn to the
            // next piece.
            Info(turn).health = 3;
            Show(typeof(PitFallCard), turn);
            // Cast so the engine's == applies, which counts a destroyed object as null.
            Assert.True((Object)Piece(turn) == null);
            Assert.Equal(next, Tm.turn);
        }
        // The last load removed the frog, so with the coin at 2 the turns run Goose, Snake and
        // back to Goose, and only two pieces are left.
        SetCoin(2);
        PlayTurn();
        PlayTurn();
        Assert.Equal(Turn.Goose, Tm.turn);
        Assert.Equal(new[] { true, false }, new[] { Tm.playerTwo.enabled, Tm.playerThree.enabled });
    }

    [Fact]
    public void MissTurnCardsSetTheCurrentPlayersSkipFlag()
    {
        Load("Level 1");
        Wait(0.2f);
        foreach (var card in Scenes.MissTurnCards)
            foreach (var turn in Turns)
            {
                Tm.frogSkip = Tm.gooseSkip = Tm.snakeSkip = false;
                Show(card, turn);
                Assert.Equal(new[] { turn == Turn.Frog, turn == Turn.Goose, turn == Turn.Snake }, new[] { Tm.frogSkip, Tm.gooseSkip, Tm.snakeSkip });
            }
    }

    [Fact]
    public void HealthShowsAsHpOfMaxAndIgnoresNonPositiveAmounts()
    {
        Load("Level 1");
        foreach (var turn in Turns)
        {
            var info = Info(turn);
            // 10 − 3 = 7, and the zero and negative damages and heals leave it there, so every
            // piece shows HP7/10.
            info.TakeDamage(3);
            info.TakeDamage(0);
            info.TakeDamage(-2);
            info.HealHealth(0);
            info.HealHealth(-1);
            Engine.Step(Frame);
            Assert.Equal("HP7/10", (string)info.healthText.text);
        }
    }

    [Fact]
    public void APlayerEnteringTheEndZoneShowsTheWinScreenAndEndGameQuits()
    {
        Load("Level 1");
        Wait(0.2f);
        Assert.Equal(0, Group("Win Screen Container").alpha);
        Assert.False(GameObject.Find("End Game Button").GetComponent<Button>().IsInteractable());
        var frog = Tm.playerOne;
        // From Tile (9) any roll of 1 to 5 carries the frog across x = 50, where the end zone's
        // trigger waits.
        frog.currentTileIndex = 9;
        frog.transform.position = Tile(9);
        Click("Dice Button");
        Wait(8);
        Assert.Equal(1, Group("Win Screen Container").alpha);
        Assert.Equal("Player One Won, press heree to quit game", GameObject.Find("End Game Button").GetComponent<TMP_Text>().text);
        Click("End Game Button");
        Assert.True(Application.quitRequested);
    }

    [Fact]
    public void ItemCardDeckDrawsToTheCardPlaceAndDiscardsToUsedCards()
    {
        Load("Empty");
        var deck = new GameObject("Item Card Deck").AddComponent<ItemCardDeck>();
        var cards = Enumerable.Range(0, 3).Select(i => new GameObject($"Item {i}")).ToList();
        cards.ForEach(c => c.SetActive(false));
        var used = new List<GameObject>();
        // A copy is handed over, so the test's own list stays whole for the last check.
        Scenes.Set(deck, "_itemCardDeck", cards.ToList());
        Scenes.Set(deck, "_usedCards", used);
        Scenes.Set(deck, "_maxItemDeckIndex", 3);
        deck.setCardPlace = new GameObject("Card Place");
        deck.setCardPlace.transform.position = new Vector3(1, 2, 3);
        // One step awakens the deck and runs its Start before the first draw.
        Engine.Step(Frame);

        deck.DrewItem();
        var card = deck.selectedCard;
        Assert.True(card.activeSelf);
        Assert.Equal(new Vector3(1, 2, 3), card.transform.position);
        deck.DiscardCard();
        Assert.Equal(new[] { card }, used);
        Assert.Null(deck.selectedCard);

        // A draw after a discard picks only from the cards left.
        deck.DrewItem();
        deck.DiscardCard();
        deck.DrewItem();
        deck.DiscardCard();
        // After three draws and discards every card has reached the used list once.
        Assert.Equal(cards.OrderBy(c => c.name), used.OrderBy(c => c.name));
    }

    [Theory]
    [InlineData(typeof(FrogMovement))]
    [InlineData(typeof(SnakeMovemen))]
    public void MovementComponentsWalkTheRolledTilesAndWrapPastTheLast(Type movement)
    {
        Load("Empty");
        Scenes.Tiles();
        var piece = new GameObject("Piece");
        piece.transform.position = Tile(19);
        dynamic mover = piece.AddComponent(movement);
        Scenes.SetUpMovement((MonoBehaviour)mover);
        mover.currentTileIndex = 19;
        Engine.Step(Frame);

        mover.Roll(new ClickEvent());
        Wait(30);
        int roll = mover.moveVaule;
        Assert.InRange(roll, 1, 5);
        Assert.Equal(roll - 1, (int)mover.currentTileIndex);
        // Exact equality holds because MoveTowards lands on the target once the step covers the
        // rest of the way.
        Assert.Equal(Tile(roll - 1), piece.transform.position);
    }

    [Fact]
    public void DropdownSampleShowsBothValuesOrAnErrorWithoutAPick()
    {
        Load("Empty");
        var sample = new GameObject("Dropdown Sample").AddComponent<DropdownSample>();
        var text = new GameObject("Text").AddComponent<TextMeshProUGUI>();
        var without = new GameObject("Dropdown").AddComponent<TMP_Dropdown>();
        var with = new GameObject("Dropdown With Placeholder").AddComponent<TMP_Dropdown>();
        Scenes.Set(sample, "text", text);
        Scenes.Set(sample, "dropdownWithoutPlaceholder", without);
        Scenes.Set(sample, "dropdownWithPlaceholder", with);

        // -1 means nothing is picked in this dropdown.
        with.value = -1;
        sample.OnButtonClick();
        Assert.Equal("Error: Please make a selection", text.text);
        (without.value, with.value) = (1, 2);
        sample.OnButtonClick();
        Assert.Equal("Selected values:\n1 - 2", text.text);
    }
}
