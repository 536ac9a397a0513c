using System.Collections.Generic;

/// <summary>
/// Collection helpers.
/// </summary>
public static class CollectionUtil
{
    /// <summary>
    /// A new list with the same items in random order; the given list is left as it was.
    /// </summary>
    public static List<T> Shuffle<T>(List<T> list)
    {
        List<T> shuffled = new List<T>(list);
        for (int index = shuffled.Count - 1; index > 0; index--)
        {
            int swapIndex = UnityEngine.Random.Range(0, index + 1);
            T item = shuffled[index];
            shuffled[index] = shuffled[swapIndex];
            shuffled[swapIndex] = item;
        }

        return shuffled;
    }
}
