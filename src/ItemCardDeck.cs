/*
 * Item card deck: DrewItem picks a random card, moves it to setCardPlace and activates it, and
 * DiscardCard moves the selected card from the deck into the used list.
 */
using System.Collections.Generic;
using UnityEngine;

public class ItemCardDeck : MonoBehaviour
{
   [SerializeField] private List<GameObject> _usedCards = new List<GameObject>();
    [SerializeField] private List<GameObject> _itemCardDeck = new List<GameObject>();

    [SerializeField] private int _selectedItemCardIndex;
    [SerializeField] private int _maxItemDeckIndex;
    [SerializeField] private int _minItemDeckIndex;

    public GameObject selectedCard;
    public GameObject setCardPlace;

    public void Awake()
    {
        // _maxItemDeckIndex is set to the deck count at each draw. Random.Range excludes it.
        _minItemDeckIndex = 0;
    }

    void Start()
    {

    }
    
    void Update()
    {

    }

    public void DrewItem()
    {
      // DrewItem needs at least one card in the deck.
      _maxItemDeckIndex = _itemCardDeck.Count;
      _selectedItemCardIndex = Random.Range(_minItemDeckIndex, _maxItemDeckIndex);
      selectedCard = _itemCardDeck[_selectedItemCardIndex];
      selectedCard.transform.position = setCardPlace.transform.position;
      selectedCard.SetActive(true);
    }

    public void DiscardCard()
    {
      // Removes by the index saved in DrewItem, so the deck must not change between drawing and
      // discarding.
      _itemCardDeck.RemoveAt(_selectedItemCardIndex);
      _usedCards.Add(selectedCard);
      selectedCard = null;
    }
}
