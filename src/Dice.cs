/*
 * Keeps the last roll; Roll(n) with n nonzero sets output from 1 to n-1.
 */
using UnityEngine;

public class Dice
{
   public int output; 
    public void Roll (int input)
    {
        if (input != 0)
        {
        output = Random.Range(1, input);
        
        }
    }

}
