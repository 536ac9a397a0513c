/*
 * Maps four-axis swipes to exam answers: right marks the current paper as correct, left as wrong,
 * and both are forwarded to the exam scene controller.
 */
using UnityEngine;

public class MiniGameExamEventController : MonoBehaviour
{
    private void Start()
    {
        SimpleGesture.On4AxisSwipeRight(() =>
        {
            MonoInstance<MiniGameExamSceneController>.Instance.Swipe(ExamType.Correct);
        });

        SimpleGesture.On4AxisSwipeLeft(() =>
        {
            MonoInstance<MiniGameExamSceneController>.Instance.Swipe(ExamType.Wrong);
        });
    }
}
