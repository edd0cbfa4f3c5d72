using UnityEngine;

/// <summary>
/// A team's flag: the team's name, its group and its short code (group letter and place 1 to 4).
/// </summary>
public class ShieldMenu : MonoBehaviour {
	public string nameTeam;
	public string Group_Name;
	public string shortGroup;
}
