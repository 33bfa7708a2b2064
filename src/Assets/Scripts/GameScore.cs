/*
 * A lazily created singleton holds the current score and the best and total scores, which are
 * loaded from PlayerPrefs and saved on every change.
 */
using UnityEngine;

public class GameScore{

	static GameScore gameScore;
	
	public int score;
	public int bestScore;
	public int totalScore;
	
	public static string BEST_SCORE = "best_score";
	public static string TOTAL_SCORE = "total_score";

	public static string CURRENT_BALL = "current_ball";
	
	private GameScore(){
		score = 0;
		bestScore = PlayerPrefs.GetInt(BEST_SCORE, 0);
		totalScore = PlayerPrefs.GetInt(TOTAL_SCORE, 0);
	}
	
	public static GameScore instance(){
		if(gameScore == null){
			gameScore = new GameScore();
		}
		return gameScore;
	}
	
	
	public void resetScore () {
		score = 0;
	}
	
	public void AddScore (int sco){
		score += sco;
		totalScore += sco;
		// A record is set only when this single addition is 50 or less, so a larger bonus still
		// raises the total.
		if(score > bestScore && sco <= 50){
			bestScore = score;
			PlayerPrefs.SetInt(BEST_SCORE, bestScore);
		}
		PlayerPrefs.SetInt(TOTAL_SCORE, totalScore);
	}

	/// <summary>
	/// Returns false and changes nothing when the total cannot cover the cost, so the total never
	/// goes negative.
	/// </summary>
	public bool MinusScore (int sco){
		if (totalScore >= sco)
		{
			totalScore -= sco;
			PlayerPrefs.SetInt(TOTAL_SCORE, totalScore);
			return true;
		}
		else
		{
			return false;
		}
		
	}
	
}
