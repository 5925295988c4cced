/*
 * Asset holding a damage event card's icon and amount.
 */
using UnityEngine;

[CreateAssetMenu (fileName = "Damage Card", menuName = "Event Card/Damage",order = 1)]
public class DamageCard : ScriptableObject
{
    public Texture icon;
    public int healAmount;
}
