/*
 * Keeps the snake's health and its display in step. TakeDamage and HealHealth ignore amounts of
 * zero or below. Every frame Update destroys the object at zero health or less, caps health at
 * maxHealth, and shows text like "HP5/10".
 */
using UnityEngine;
using UnityEngine.UI;
using TMPro;

public class SnakeInformation : MonoBehaviour
{
    public int health;
    public  int maxHealth;


    public TMP_Text healthText;

    private void Start()
    {

    }

    private void Update()
    {

        if (health <= 0)
        {
            Destroy(gameObject);
        }

        if (health >= maxHealth)
        {
            health = maxHealth;
        }

        healthText.text = "HP" + health.ToString() + "/" + maxHealth.ToString();
    }

    public void TakeDamage(int damageTaken)
    {
        if (damageTaken > 0)
        {
            health -= damageTaken;
        }
    }

    public void HealHealth(int healAmount)
    {
        if (healAmount > 0)
        {
            health += healAmount;
        }
    }


}
