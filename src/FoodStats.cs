/*
 * Food item stats: healing, energy, fulness, oxygen and water amounts.
 */
using UnityEngine;

[System.Serializable]
public class FoodStats : ItemStats
{
    public int healingAmount;
    public int energyAmount;
    public int fulnessAmount;
    public int oxygenAmount;
    public int waterAmount;
}
