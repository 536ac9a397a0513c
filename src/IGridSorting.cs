/*
 * Contract giving ascending and descending Transform comparisons that return ordering integers.
 */
using UnityEngine;

public interface IGridSorting {
    int ASCSorting(Transform a, Transform b);
    int DESCSorting(Transform a, Transform b);
}
