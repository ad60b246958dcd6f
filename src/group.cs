/*
 * Keeps a list of items as a pool that can be searched, drawn from at random with or without
 * removal, and shuffled in place. GetAll returns the live list itself, so changes made through it
 * alter the group.
 */
using System.Collections.Generic;
using UnityEngine;
using System;

public class group<T>
{
    protected List<T> items;

    public group()
    {
        items = new List<T>();
    }

    public void Add(T item)
    {
        items.Add(item);
    }

    public bool Remove(T item)
    {
        return items.Remove(item);
    }

    public List<T> GetAll()
    {
        return items;
    }

    public void Clear()
    {
        items.Clear();
    }

    public int Count
    {
        get => items.Count;
    }

    public T Find(Predicate<T> predicate)
    {
        return items.Find(predicate);
    }

    public T selectRandom(bool remove = true)
    {
        // Unity's integer Range excludes the maximum, so the index runs from 0 to Count-1.
        int randomChoice = UnityEngine.Random.Range(0, items.Count);
        T item = items[randomChoice];
        if (remove){
            items.Remove(item);
        }
        return item;
    }

    public void Shuffle()
    {
        System.Random rng = new System.Random();
        // Fisher-Yates shuffle: each position, working back from the end, swaps with a random
        // position at or before it.
        for (int i = items.Count - 1; i > 0; i--)
        {
            int j = rng.Next(0, i + 1);

            T temp = items[i];
            items[i] = items[j];
            items[j] = temp;
        }
    }
}
