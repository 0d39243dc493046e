/*
 * Extension methods for picking a random element, shuffling and removing duplicates by key. Each
 * random helper has one overload that uses a shared System.Random and one that takes the caller's
 * instance. Shuffle on an IList swaps items in place, while Shuffle on an IEnumerable shuffles a
 * copy and returns it. DistinctBy yields lazily and keeps only the first element for each key.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

internal static class RandomExtensions
{
    /// <summary>
    /// Every overload without a Random argument draws from this one instance.
    /// </summary>
    static readonly System.Random shared = new System.Random();

    public static T Random<T>(this IEnumerable<T> list)
    {
        return Random(list, shared);
    }

    public static T Random<T>(this IEnumerable<T> list, System.Random rand)
    {
        // A null or empty sequence returns default(T), which cannot be told apart from a stored
        // default value.
        if (list != null && list.Count() > 0)
        {
            // узнаем количество итоговых элементов
            int num = list.Count();

            // выбираем случайный элемент
            int index = rand.Next(num);

            // получаем и значение и выходим
            return list.ElementAt(index);
        }

        return default(T);
    }

    public static IEnumerable<T> Shuffle<T>(this IEnumerable<T> source)
    {
        return source.Shuffle(shared);
    }

    public static IEnumerable<T> Shuffle<T>(this IEnumerable<T> source, System.Random rand)
    {
        // Copies the source first, so the caller's sequence is never reordered.
        List<T> list = source.ToList();

        // перемешиваем копию значений
        ((IList<T>)list).Shuffle(rand);
        return list;
    }

    public static void Shuffle<T>(this IList<T> list)
    {
        list.Shuffle(shared);
    }

    /// <summary>
    /// К сожалению, отсутствует в LINQ, можно использовать пакет Morelinq
    /// </summary>
    public static void Shuffle<T>(this IList<T> list, System.Random rand)
    {
        // получаем количество значений
        int n = list.Count;
        // Walks from the end, swapping position n with a random k in 0..n; for 3 items, n=2 picks
        // from 0..2, then n=1 picks from 0..1. Lists of 0 or 1 items are left unchanged.
        while (n > 1)
        {
            n--;
            // получаем случайное значение
            int k = rand.Next(n + 1);
            // меняем значения местами по алгоритму
            T value = list[k];
            list[k] = list[n];
            list[n] = value;
        }
    }

    public static IEnumerable<TSource> DistinctBy<TSource, TKey>
    (this IEnumerable<TSource> source, Func<TSource, TKey> keySelector)
    {
        HashSet<TKey> knownKeys = new HashSet<TKey>();

        foreach (TSource element in source)
        {
            // HashSet.Add returns false for a key already seen, so only the first element per key
            // is yielded; the source is read as results are consumed.
            if (knownKeys.Add(keySelector(element)))
            {
                yield return element;
            }
        }
    }
}
