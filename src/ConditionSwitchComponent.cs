/*
 * On start, builds a condition from the serialized parser bean, checks it against the current
 * to-check data, and activates every listed object when it matches or deactivates them all when it
 * does not.
 */
using System.Collections.Generic;
using UnityEngine;

public class ConditionSwitchComponent : MonoBehaviour
{
    [SerializeField] private List<GameObject> gameObjectToSwitchList; 
    [SerializeField] private LocationConditionParserBean locationConditionParserBean;

    private void Start()
    {
        var condition = ConditionFactory.Create(locationConditionParserBean);
        var toCheckCondition = ToCheckConditionCreator.GetCurrentToCheckConditionBean();
        var isMatch = condition.IsMatchCondition(toCheckCondition);
        gameObjectToSwitchList.ForEach(go => go.SetActive(isMatch));
    }
}
