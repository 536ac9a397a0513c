using UniRx;
using UnityEngine;
using PixelCrushers.DialogueSystem;

public class RandomActiveNengItem : MonoBehaviour
{
    public float percent;
    
    [SerializeField]
    private float multiple;
    
    [SerializeField]
    private GameObject targetObject;
    
    private void OnEnable()
    {
        // Waits for setup so quest data is ready; AddTo drops the wait if this object is destroyed
        // first.
        Main.WaitSetupFinishObservable().Subscribe(_ =>
        {
            Init();
        }).AddTo(this);
    }

    private void Init()
    {
        // The indexer throws if quest_neng_1 is missing.
        var isQuestActive = Main.QuestManager.QuestPod.QuestBeanDict["quest_neng_1"].QuestState == QuestState.Active;
        
        // The chance is multiplied for this draw only, so a later enable does not compound it.
        var chance = percent;
        if (isQuestActive)
        {
            chance *= multiple;
        }
        
        targetObject.SetActive(RandomUtil.RandomPercent(chance));
    }
}
