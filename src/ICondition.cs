/*
 * Contract that tests a condition bean and returns whether it matches.
 */
using UnityEngine;

public interface ICondition {
    bool IsMatchCondition(IToCheckConditionBean toCheckConditionBean);
}
