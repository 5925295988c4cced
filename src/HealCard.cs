/*
 * Asset holding a heal event card's icon and heal amount.
 */
using Unity.VisualScripting;
using UnityEngine;

[CreateAssetMenu (fileName = "Heal Card", menuName = "Event Card/Heal",order = 0)]
public class HealCard : ScriptableObject
{
   public Texture icon;
   public int healAmount;
}
