/*
 * Tags an exam paper with the answer it expects, which is compared against the swipe direction.
 */
using UnityEngine;

public class ExamPaperComponent : MonoBehaviour
{
    public ExamType type;
}
