/*
 * Picks a mystery piece's outcome by weighted chance: the constructor sets six weights, InitTotal
 * sums them, and GetRandomType rolls against that sum. InitTotal must run before GetRandomType.
 */
using UnityEngine;

/// <summary>
/// Weights of what a mystery piece turns into, one per MysteryItemType (0 = never).
/// </summary>
public class MysteryData
{
    public int[] weights = new int[(int)MysteryItemType.Last];
    public int total = 0;

    public MysteryData()
    {
        weights[(int)MysteryItemType.Normal] = 50;
        weights[(int)MysteryItemType.Line] = 20;
        weights[(int)MysteryItemType.Bomb] = 10;
        weights[(int)MysteryItemType.XLine] = 10;
        weights[(int)MysteryItemType.Rainbow] = 5;
        weights[(int)MysteryItemType.Spiral] = 5;
    }

    public void InitTotal()
    {
        total = 0;
        for (int i = 0; i < weights.Length; i++)
            total += weights[i];
    }

    public MysteryItemType GetRandomType()
    {
        int roll = Random.Range(0, total);
        // Each type owns a band of weights[i] roll values, in index order; with these defaults
        // total is 100, so a weight of 20 wins 20 of 100 rolls.
        for (int i = 0; i < weights.Length; i++)
        {
            if (roll < weights[i])
                return (MysteryItemType)i;
            roll -= weights[i];
        }
        return MysteryItemType.Normal;
    }
}
