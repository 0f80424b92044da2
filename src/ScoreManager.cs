using UnityEngine;

/// <summary>
/// The run's points and the best score, which is kept in PlayerPrefs across starts.
/// </summary>
public class ScoreManager {
	public const string MAX_SCORE = "MaxScore";

	private static ScoreManager instance;

	private float score;
	private int maxScore;

	public ScoreManager(){
		maxScore = PlayerPrefs.GetInt (MAX_SCORE, 0);
	}

	public static ScoreManager Instance{
		get{
			if (instance == null) {
				instance = new ScoreManager ();
			}
			return instance;
		}
	}

	/// <summary>
	/// With objectToMultiply the points are multiplied by the combo, which is shown at that object.
	/// </summary>
	public void IncreaseScore(float points, Transform objectToMultiply){
		if (objectToMultiply != null) {
			points *= MultiplierManager.Instance.ShowMultiplier (objectToMultiply);
		}
		score += points;

		if (score > maxScore) {
			maxScore = (int)score;
			PlayerPrefs.SetInt (MAX_SCORE, maxScore);
		}
	}

	public float Score{
		get{
			return score;
		}
	}

	public int MaxScore{
		get{
			return maxScore;
		}
	}
}
