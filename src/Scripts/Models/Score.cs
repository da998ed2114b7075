using UnityEngine;

/// <summary>
/// Holds the running score. Enemies add to it, allies withdraw from it, and game end reads it.
/// </summary>
public class Score : MonoBehaviour 
{
	public int score;

	// Update is called once per frame
	void Update () 
	{
		// Redrawn every frame, so changes need no extra call.
		guiText.text = score.ToString();
	}

	public void AddToScore(int add)
	{
		score = score + add;
	}
	
	public void WithdrawToScore(int withdraw)
	{
		// No lower bound is applied, so the score can go negative.
		score = score - withdraw;
	}
}
