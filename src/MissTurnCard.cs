/*
 * Asset holding only the icon shown by miss-turn event cards.
 */
using UnityEngine;

[CreateAssetMenu(fileName = "Miss Turn Card", menuName = "Event Card/Miss Turn", order = 2)]
public class MissTurnCard : ScriptableObject
{
    public Texture icon;
}
