/*
 * Event card deck that moves cards between a draw list and a discard list. DrewItem activates a
 * random card from the draw list; while a card is selected, Update counts down five seconds and
 * then discards it, and when the draw list empties the discards become the new draw list.
 */
using System.Collections.Generic;
using UnityEngine;

public class EventCardDeck : MonoBehaviour
{
    [SerializeField] private List<GameObject> _startEventCards = new List<GameObject>();
    [SerializeField] private List<GameObject> _eventCardDeck = new List<GameObject>();

    [SerializeField] private int _selectedEventCardIndex;
    [SerializeField] private int _maxEventDeckIndex;
    [SerializeField] private int _minEventDeckIndex;

    public GameObject setCardPlace;

    public GameObject selectedCard;

    float timer = 5;

    public void Awake()
    {
        // This value is replaced with the deck count at every draw.
        _maxEventDeckIndex = _startEventCards.Count;
        _minEventDeckIndex = 0;
    }

    void Start()
    {

    }
    
    void Update()
    {
      if (_eventCardDeck.Count == 0)
      {
        Debug.Log("Refill");
        Refill();
      }

      if (selectedCard != null)
      {
          timer -= 1 * Time.deltaTime;
          if (timer < 0)
          {
              DiscardCard();
              // Resetting here gives each later selection a fresh five seconds.
              timer = 5;
          }
      }
    }

    public void DrewItem()
    {
      _maxEventDeckIndex = _eventCardDeck.Count;
      // Random.Range on ints excludes the max, so with 4 cards the index is 0 to 3.
      _selectedEventCardIndex = Random.Range(_minEventDeckIndex, _maxEventDeckIndex);
      selectedCard = _eventCardDeck[_selectedEventCardIndex];
      selectedCard.SetActive(true);
    }

    public void DiscardCard()
    {
        _eventCardDeck.Remove(selectedCard);
        _startEventCards.Add(selectedCard);
        selectedCard.SetActive(false);
        selectedCard = null;
    }

    public void Refill()
    {
        // The discarded cards become the deck, and the next discards start a new list.
        _eventCardDeck = _startEventCards;
        _startEventCards = new List<GameObject>();
    }
}
