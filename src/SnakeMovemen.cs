using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.AI;
using UnityEngine.UIElements;

/// <summary>
/// Same movement rules as FrogMovement, including wrap-around past the last tile.
/// </summary>
public class SnakeMovemen: MonoBehaviour
{
    public bool rollDice;
    public Dice dice = new Dice();
    public int diceValue;
    public int moveVaule; 
    public int currentTileIndex = 0;

    public List<GameObject> tilePoints;

    public LayerMask innerTileLayer;
    public LayerMask outerTileLayer;

    public NavMeshAgent agent;

    private TurnManager tm;

    public int overflowIndex;
    private void Awake()
    {
        tm = FindObjectOfType<TurnManager>();
    }
    private void Start()
    {
        FindInnerTiles(this.transform.position, 500);
    }

    private void Update()
    {
       // The first frame rolls, and the next frame applies the roll.
       if (rollDice == true)
       {
        if (dice.output == 0)
        {
          dice.Roll(diceValue);
        }else if (dice.output != 0)
        {
          moveVaule = dice.output;
          currentTileIndex += dice.output;
          // Wraps past the end. With 20 tiles, index 18 plus 5 gives 3.
          if (currentTileIndex >= tilePoints.Count)
          {
            overflowIndex = currentTileIndex - tilePoints.Count;
            currentTileIndex = overflowIndex;
            SetDestination(tilePoints[currentTileIndex].transform.position);
            rollDice = false;
          }
          if (currentTileIndex < tilePoints.Count )
          {
            SetDestination(tilePoints[currentTileIndex].transform.position);
            dice.output = 0;
            rollDice = false;
          }
        }
       }

    }

    // This method adds the ability to sort the tiles collected on to specific parts of a list, allowing the program to reference to them by a number
    // Used by FindInnerTiles

    private void SortTiles(GameObject point)
    {
        // Uses the bracketed number in the tile name as its list slot. tilePoints must already be
        // sized to hold it.
        string name = point.name;
        int startIndex = name.IndexOf("(") + 1;
        int length = name.IndexOf(")") - startIndex;

        int number = int.Parse(name.Substring(startIndex, length));
        
        tilePoints[number] = point;
    }
    // This method finds the tiles around the piece and places them in the list for the piece to follow
    public void FindInnerTiles(Vector3 center, float radius)
    {
        // Searches outerTileLayer only, within the given radius.
        foreach (Collider c in Physics.OverlapSphere(center, radius, outerTileLayer))
        {
            if (!tilePoints.Contains(c.gameObject))
            {
                SortTiles(c.gameObject);
            }
        }
    }

    void SetDestination(Vector3 destination)
    {
        agent.SetDestination(destination);
    }

    public void Roll(ClickEvent ev)
    {
      rollDice = true;
    }

}
