// The game's two scenes, built in code with the objects and inspector values that the scripts look up or
// read, as the engine would load them from the editor's scene files.
using System;
using System.Collections.Generic;
using System.Reflection;
using Cinemachine;
using TMPro;
using UnityEngine;
using UnityEngine.AI;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public static class Scenes
{
    /// <summary>
    /// Layer 8 holds the tiles; SetUpMovement turns it into the mask 1 &lt;&lt; 8 = 256, so a
    /// piece's OverlapSphere finds tile colliders and nothing else.
    /// </summary>
    public const int TileLayer = 8;
    public const int TileCount = 20;
    /// <summary>
    /// Tiles sit this far apart on x, so Tile (i) is at x = 5i and Tile (19) at x = 95; Program
    /// divides a piece's x by this to name its nearest tile.
    /// </summary>
    public const float TileSpacing = 5;

    /// <summary>
    /// Five card scripts of each kind, fifteen in all; Level1 makes one inactive card object per
    /// type, and the tests show each of them.
    /// </summary>
    public static readonly Type[] HealCards = { typeof(CakeHeal), typeof(CookieHeal), typeof(CrookHeal), typeof(MilkHeal), typeof(NutHeal) };
    public static readonly Type[] DamageCards = { typeof(PitFallCard), typeof(SirSteveCard), typeof(WildConorCard), typeof(WildHumansCard), typeof(WoodPloCard) };
    public static readonly Type[] MissTurnCards = { typeof(AlphaGenCard), typeof(DrunkMumCard), typeof(GaurdPatrolCard), typeof(GenZCard), typeof(GrannyCard) };

    /// <summary>
    /// Must run before SceneManager.LoadScene, which rejects a name missing from this table; each
    /// method is only stored here and runs when its scene loads at the end of a frame.
    /// </summary>
    public static void Register()
    {
        SceneManager.scenes["Start Menu"] = StartMenu;
        SceneManager.scenes["Level 1"] = Level1;
    }

    static void StartMenu()
    {
        var startGame = new GameObject("Start Game Button").AddComponent<Button>();
        new GameObject("Start Menu").AddComponent<global::StartMenu>().startGame = startGame;
    }

    /// <summary>"Tile (0)" to "Tile (19)" on a line, on the tile layer; every third is a draw tile.</summary>
    public static void Tiles()
    {
        for (int i = 0; i < TileCount; i++)
        {
            var tile = new GameObject($"Tile ({i})") { layer = TileLayer };
            tile.transform.position = new Vector3(i * TileSpacing, 0, 0);
            // i % 3 == 2 tags Tiles 2, 5, 8, 11, 14 and 17 as draw tiles.
            if (i % 3 == 2) tile.tag = "Draw Card";
            // With radius 2, two tiles 5 apart never overlap (2 + 2 < 5), while a piece of radius
            // 0.5 overlaps a tile once it is within 2.5 of the tile's centre.
            Trigger(tile, 2);
        }
    }

    static void Level1()
    {
        Tiles();
        // Each piece comes back as its movement script and its information script, which the
        // tuples below hand to TurnManager.
        var frog = Piece<FrogPiece, FrogInformation>("Frog");
        var goose = Piece<GoosePiece, GooseInformation>("Goose");
        var snake = Piece<SnakePiece, SnakeInformation>("Snake");

        // The containers are CanvasGroups: their alpha decides what Program prints, and their
        // interactable flag decides whether the buttons under them can be clicked.
        var diceContainer = new GameObject("Dice Container").AddComponent<CanvasGroup>();
        Child<Button>("Dice Button", diceContainer.transform);
        var nextTurnContainer = new GameObject("Next Turn Container").AddComponent<CanvasGroup>();
        var nextPlayerButton = Child<Button>("Next Player Button", nextTurnContainer.transform);
        Child<TextMeshProUGUI>("Next Player Text", nextPlayerButton.transform);
        var winScreenContainer = new GameObject("Win Screen Container").AddComponent<CanvasGroup>();
        // The End Game Button carries its own text component, which a test reads for the win
        // message.
        Child<Button>("End Game Button", winScreenContainer.transform).gameObject.AddComponent<TextMeshProUGUI>();

        var turns = new GameObject("Turn Manager");
        // The turn manager stands on Tile (10)'s spot, x = 50, with the same radius-2 trigger as a
        // tile, and the EndZone added below on this object gets the trigger messages of whatever
        // overlaps it.
        turns.transform.position = new Vector3(10 * TileSpacing, 0, 0);
        Trigger(turns, 2);
        var turnManager = turns.AddComponent<TurnManager>();
        turnManager.virtualCamera = new GameObject("Virtual Camera").AddComponent<CinemachineVirtualCamera>();
        (turnManager.playerOne, turnManager.playerOneInfo) = frog;
        (turnManager.playerTwo, turnManager.playerTwoInfo) = goose;
        (turnManager.playerThree, turnManager.playerThreeInfo) = snake;
        turns.AddComponent<EndZone>();
        new GameObject("Game Manager").AddComponent<GameManager>();

        var cards = new List<GameObject>();
        // Heal cards get an amount of 2, damage cards 3 and miss-turn cards only an icon; every
        // icon is named after its card's type.
        foreach (var script in HealCards)
        {
            var asset = ScriptableObject.CreateInstance<HealCard>();
            (asset.icon, asset.healAmount) = (Icon(script), 2);
            cards.Add(Card(script, "_healCard", asset));
        }
        foreach (var script in DamageCards)
        {
            var asset = ScriptableObject.CreateInstance<DamageCard>();
            (asset.icon, asset.healAmount) = (Icon(script), 3);
            cards.Add(Card(script, "_damageCard", asset));
        }
        foreach (var script in MissTurnCards)
        {
            var asset = ScriptableObject.CreateInstance<MissTurnCard>();
            asset.icon = Icon(script);
            cards.Add(Card(script, "_missTurnCard", asset));
        }
        // The deck receives the fifteen inactive cards through its private _startEventCards field.
        var deck = new GameObject("Event Card Deck").AddComponent<EventCardDeck>();
        Set(deck, "_startEventCards", cards);
        deck.setCardPlace = new GameObject("Card Place");
    }

    /// <summary>A disabled piece at Tile (0), as TurnManager expects, with its health of 10.</summary>
    static (TPiece, TInfo) Piece<TPiece, TInfo>(string name) where TPiece : MonoBehaviour where TInfo : MonoBehaviour
    {
        // The Player tag and a solid 0.5 collider: the engine only reports a pair in which one
        // side is a trigger, so pieces meet tiles and the end zone but never each other.
        var piece = new GameObject(name) { tag = "Player" };
        Trigger(piece, 0.5f).isTrigger = false;
        var script = piece.AddComponent<TPiece>();
        // Disabled at first; the tests find only the piece whose turn it is enabled.
        script.enabled = false;
        SetUpMovement(script);
        var info = piece.AddComponent<TInfo>();
        // Health and maxHealth start at 10, and each piece's health text is a separate object
        // named after the piece plus " Health", which Program finds by that suffix.
        Set(info, "health", 10);
        Set(info, "maxHealth", 10);
        Set(info, "healthText", new GameObject(name + " Health").AddComponent<TextMeshProUGUI>());
        return (script, info);
    }

    /// <summary>The dice, tile layer, tile list and NavMeshAgent that a piece's movement reads.</summary>
    public static void SetUpMovement(MonoBehaviour script)
    {
        // The values are set by field name, and GetField gives null for a name the script lacks,
        // so Set then throws a NullReferenceException.
        Set(script, "diceValue", 6);
        Set(script, "outerTileLayer", (LayerMask)(1 << TileLayer));
        // Twenty null slots, one per tile; a test checks that once the frog has started they hold
        // Tile (0) to Tile (19) in order.
        Set(script, "tilePoints", new List<GameObject>(new GameObject[TileCount]));
        // The agent goes on the piece's own object, so its moves shift the position that the
        // piece's collider is tested at.
        Set(script, "agent", script.gameObject.AddComponent<NavMeshAgent>());
    }

    static GameObject Card(Type script, string assetField, ScriptableObject asset)
    {
        var card = new GameObject(script.Name);
        // Deactivated at once, so the card stays hidden, its scripts are not awoken until its
        // first activation, and Find and FindObjectsOfType skip it.
        card.SetActive(false);
        var component = card.AddComponent(script);
        Set(component, assetField, asset);
        // Program prints the name of this renderer's texture for each card that is active.
        Set(component, "_renderer", card.AddComponent<Renderer>());
        return card;
    }

    /// <summary>Blank placeholder art, named after its card.</summary>
    static Texture2D Icon(Type card) => new Texture2D(1, 1) { name = card.Name };

    static Collider Trigger(GameObject owner, float radius)
    {
        // Overrides the stub's default radius of 0.5 and makes the collider a trigger; a caller
        // that wants a solid body sets isTrigger back, as Piece does.
        var collider = owner.AddComponent<Collider>();
        (collider.radius, collider.isTrigger) = (radius, true);
        return collider;
    }

    static T Child<T>(string name, Transform parent) where T : Component
    {
        var child = new GameObject(name);
        // Parenting lets Button.IsInteractable and GetComponentsInChildren reach the child through
        // its container.
        child.transform.SetParent(parent);
        return child.AddComponent<T>();
    }

    /// <summary>Sets a field as the engine's serializer would, private [SerializeField] ones included.</summary>
    public static void Set(object target, string field, object value) =>
        target.GetType().GetField(field, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic).SetValue(target, value);
}
