/// <summary>
/// Builds a result from a score. The pass mark is 0, so any non-negative score succeeds, and the
/// stars come from the star calculator.
/// </summary>
public class MiniGameGroceryFactoryResultModel
{
	private const int SCORE_TO_PASS = 0;
	
	public MiniGameGroceryFactoryResultModel(int score)
	{
		ScoreCount = score;
		IsSuccess = (score >= SCORE_TO_PASS);
		Star = MonoInstance<MiniGameGroceryFactoryStarResultCalculator>.Instance.CalculateStar(score);
	}

	public int ScoreCount { get; private set; }

	public bool IsSuccess { get; private set; }

	public int Star { get; private set; }
}
