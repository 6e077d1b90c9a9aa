/*
 * Builds a flat sequence of block integers from arrays passed through params object[]. Each
 * element must be an int[] or the cast throws. AddBlockType appends every array in order.
 * AddRandomBlcokType appends count arrays, each picked at random. listBlockInfo is only created
 * here.
 */
using UnityEngine;
using System.Collections.Generic;

public class StageBlock
{
    public List<int> listBlock;
    public List<GameObject> listBlockInfo;

    public StageBlock()
    {
        listBlock = new List<int>();
        listBlockInfo = new List<GameObject>();
    }

    public void AddBlockType(params object[] blockType)
    {
        for (int i = 0; i < blockType.Length; i++)
        {
            int[] counts;

            counts = (int[])blockType[i];

            for (int j = 0; j < counts.GetLength(0); j++)
            {
                listBlock.Add(counts[j]);
            }
        }
    }

    public void AddRandomBlcokType(int count, params object[] blockType)
    {
        int length = blockType.Length;

        for (int i = 0; i < count; i++)
        {
            // The integer overload excludes the upper bound, so the index ranges from 0 to length
            // - 1, and the same array may be picked repeatedly.
            int random = Random.Range(0, length);

            int[] counts;

            counts = (int[])blockType[random];

            for (int j = 0; j < counts.Length; j++)
            {
                listBlock.Add(counts[j]);
            }
        }
    }
}
