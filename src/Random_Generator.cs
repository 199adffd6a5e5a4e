/*
 * Shuffles 0 to maxNumbers-1 into finishedList by repeatedly drawing a random remaining number;
 * with 3, that gives a permutation such as 2, 0, 1. Each call appends another permutation without
 * clearing finishedList.
 */
using System.Collections.Generic;
using UnityEngine;

public class Random_Generator : MonoBehaviour
{
    public List<int> uniqueNumbers;
    public List<int> finishedList;
    public int maxNumbers = 3;
    // Use this for initialization
    private void Start()
    {
        uniqueNumbers = new List<int>();
        finishedList = new List<int>();
        GenerateRandomList();
    }
    public void GenerateRandomList()
    {
        for (int h = 0; h < maxNumbers; h++)
        {
            uniqueNumbers.Add(h);
        }
        for (int i = 0; i < maxNumbers; i++)
        {
            int k = uniqueNumbers[Random.Range(0, uniqueNumbers.Count)];
            finishedList.Add(k);
            uniqueNumbers.Remove(k);
        }
    }
}
