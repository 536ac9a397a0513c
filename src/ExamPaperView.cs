/*
 * On start, gives each exam paper a random material from its list and a random displayed score
 * between the configured bounds.
 */
using System.Collections.Generic;
using UnityEngine;
using TMPro;

public class ExamPaperView : MonoBehaviour
{
    [SerializeField]
    private MeshRenderer meshRenderer;

    [SerializeField]
    private List<Material> materialList;

    [SerializeField]
    private int minScore;

    [SerializeField]
    private int maxScore;

    [SerializeField]
    private TMP_Text textScore;

    private void Start()
    {
        RandomMat();
        RandomScore();
    }

    private void RandomMat()
    {
        meshRenderer.material = materialList[Random.Range(0, materialList.Count)];
    }

    private void RandomScore()
    {
        // Integer Random.Range excludes maxScore, so with bounds 50 and 100 the shown score lies
        // between 50 and 99.
        int score = Random.Range(minScore, maxScore);
        textScore.text = score.ToString();
    }
}
