using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.AI;
using UnityEngine.UIElements;

/// <summary>
/// Moves the frog piece along tilePoints by the dice result, using a NavMeshAgent to walk to the
/// target tile.
/// </summary>
public class FrogMovement : MonoBehaviour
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
       // A roll takes two frames: the first fills dice.output, and the next one moves the piece by
       // it.
       if (rollDice == true)
       {
        if (dice.output == 0)
        {
          dice.Roll(diceValue);
        }else if (dice.output != 0)
        {
          moveVaule = dice.output;
          currentTileIndex += dice.output;
          // Wraps past the last tile. With 20 tiles, index 18 plus 5 gives 23, which becomes 3.
          if (currentTileIndex >= tilePoints.Count)
          {
            overflowIndex = currentTileIndex - tilePoints.Count;
            currentTileIndex = overflowIndex;
            SetDestination(tilePoints[currentTileIndex].transform.position);
            rollDice = false;
          }
          // After a wrap, the index is below Count again, so this branch also runs in the same
          // frame.
          if (currentTileIndex < tilePoints.Count )
          {
            SetDestination(tilePoints[currentTileIndex].transform.position);
            dice.output = 0;
            rollDice = false;
          }
        }
       }

        // Reads tilePoints, so an empty list throws here every frame.
        float dist = Vector3.Distance(tilePoints[currentTileIndex].transform.position, this.transform.position);

    }

    // This method adds the ability to sort the tiles collected on to specific parts of a list, allowing the program to reference to them by a number
    // Used by FindInnerTiles

    private void SortTiles(GameObject point)
    {
        // Takes the number in brackets from names such as "Tile (7)" and stores the tile at slot
        // 7. Slots must already exist, and a name without brackets makes int.Parse throw.
        string name = point.name;
        int startIndex = name.IndexOf("(") + 1;
        int length = name.IndexOf(")") - startIndex;

        int number = int.Parse(name.Substring(startIndex, length));
        
        tilePoints[number] = point;
    }
    // This method finds the tiles around the piece and places them in the list for the piece to follow
    public void FindInnerTiles(Vector3 center, float radius)
    {
        // Only colliders on outerTileLayer within the radius are collected. Start passes 500
        // around the piece.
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
