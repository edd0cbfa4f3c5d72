/*
 * Steps through a row of team flags with next and previous buttons, showing the flag at
 * current_Team_Index, hiding the one just left and disabling each button at its end of the row. In
 * quick play every step records the shown team in static fields that outlive this component.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
public class TeamSelection : MonoBehaviour {
	public	ShieldMenu[] 	national_Flag;
	/// <summary>
	/// Start disables the previous button unconditionally, which matches an index of 0.
	/// </summary>
	public	int		current_Team_Index;

	public	Button	Next_TeamSelection_Button;
	public	Button 	Previous_TeamSelection_Button;

	/// <summary>
	/// Static, so every TeamSelection shares these: an instance with localOrVisit Local writes the
	/// player and one with Visit the opponent.
	/// </summary>
	public	static string 	Selected_country_Player;
	public	static string 	Selected_country_Opponent;
	public	string		localOrVisit;
	public	Material		normalMaterial;
	public	Material		selectMaterial;
	public   static   string      Selected_country_Player_Group;
	public   ShieldMenu[] 		GroupA;
	public   ShieldMenu[] 		GroupB;
	public   ShieldMenu[] 		GroupC;
	public   ShieldMenu[] 		GroupD;
	public   ShieldMenu[] 		GroupE;
	public   ShieldMenu[] 		GroupF;
	public   ShieldMenu[] 		GroupG;
	public   ShieldMenu[] 		GroupH;
	int round;

	// Use this for initialization
	void Start () {
		Previous_TeamSelection_Button.interactable=false;
		// Defaults for the other modes; in quick play Worldcup_TeamSelection then records the team
		// shown first.
		if(localOrVisit == "Local")
		{
		Selected_country_Player = "Brazil";
		}
		else
		{
		Selected_country_Opponent = "Argentina";
		}
		Worldcup_TeamSelection();

	}
	public	void	Next_Team_Selection(){
		if(current_Team_Index < national_Flag.Length-1){
			current_Team_Index++;
			Previous_TeamSelection_Button.interactable=true;
			national_Flag[current_Team_Index].gameObject.SetActive(true);
			national_Flag[current_Team_Index-1].gameObject.SetActive(false);
			Worldcup_TeamSelection();
			Previous_TeamSelection_Button.interactable=true;

			if(current_Team_Index == national_Flag.Length-1){
				Next_TeamSelection_Button.interactable = false;
				Previous_TeamSelection_Button.interactable=true;
					
			}
		}
	}
	public	void	Previous_Team_Selection(){
		if(current_Team_Index > 0){
			current_Team_Index--;
			national_Flag[current_Team_Index].gameObject.SetActive(true);
			national_Flag[current_Team_Index+1].gameObject.SetActive(false);
			Worldcup_TeamSelection();
		}

	
		// Next is re-enabled on every press, even at index 0 where nothing moved.
		Next_TeamSelection_Button.interactable = true;
		if(current_Team_Index == 0){
				Previous_TeamSelection_Button.interactable = false;
				Next_TeamSelection_Button.interactable = true;
			}
	}

	public	void	Worldcup_TeamSelection()
	{
		// Outside quick play the defaults from Start stay; a localOrVisit other than Local or
		// Visit records nothing.
		if(PlayerPrefs.GetString("Mode").Equals("QuickPlay"))
		{			
			if(localOrVisit=="Local")
			{
			Selected_country_Player = national_Flag[current_Team_Index].nameTeam;
			Debug.Log("local");
				Selected_country_Player_Group = national_Flag[current_Team_Index].Group_Name;

			}
			else if(localOrVisit=="Visit")
			{
			Selected_country_Opponent = national_Flag[current_Team_Index].nameTeam;
			Debug.Log("visit");
			Debug.Log(Selected_country_Opponent + "...");
			}
		}
		
	
	}
}
