/*
 * Serializable leaderboard row; rank, score and name are kept as strings.
 */
using UnityEngine;
using System;

[Serializable]
public class DataEvvivanLeaderboardEntry
{
	public DataEvvivanLeaderboardEntry() {
	}
	
	public int id;
	public string rank;
	public string score;
	public string name;
}
