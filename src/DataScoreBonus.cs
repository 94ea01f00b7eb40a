/// <summary>
/// Serializable data for one score bonus: an identifier, display text, description and point value.
/// </summary>
[System.Serializable]
public class DataScoreBonus
{
	public string name;
	public string display;
	public string description;
	public int points;
}
