using UnityEngine;

/// <summary>
/// Rule exposing a star count and whether a float value qualifies.
/// </summary>
public interface IResultRule {
    int Star { get; }
    bool IsMatchCondition(float value);
}
