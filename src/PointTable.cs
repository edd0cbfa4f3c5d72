/*
 * Drives a tournament screen from progress kept in PlayerPrefs: per-team digit strings of group
 * results, keyed by a short group code made of a letter plus a slot number, and the strings round1
 * to round4, which collect the codes of teams that advanced. Start acts only when mode is 0 and
 * the game is not in quick play. It first has PlayerTeamPoints fold the last match into that
 * state. Once the group stage counter reaches 3, pointToResult adds the group's two qualifiers.
 * The current round's string then decides the view: Simulate_All picks a random winner when the
 * local team is out, otherwise Point_Table and Round_Map draw the table and bracket.
 */
using UnityEngine;
using UnityEngine.UI;

public class PointTable : MonoBehaviour {
	public	GameObject	pointTable;
	public	GameObject	roundMap;
	public	GameObject	winner_panel;
	/// <summary>
	/// Bracket slot markers for groups E to H; Round_Map gives each group five consecutive slots
	/// starting at 0, 5, 10 or 15, two for round one and one each for rounds two to four.
	/// </summary>
	public	GameObject[] Map_Right;
	/// <summary>
	/// Same slot layout as Map_Right, for groups A to D.
	/// </summary>
	public	GameObject[] Map_Left;
	public	ShieldMenu[] national_Flag;
	/// <summary>
	/// Read in order; Round_Map relies on each group's members being adjacent here and on 32
	/// entries, since it peeks at the next entry to seat two qualifiers from one group.
	/// </summary>
	public	ShieldMenu[] map_Flag;
	public	static   string      Selected_country_Player_Group;
	int	round;
	/// <summary>
	/// Codes of teams still in at the current round; for round 5 it is the local team's own code,
	/// so the local team never counts as eliminated there.
	/// </summary>
	string	round_result;
	/// <summary>
	/// Filled by Simulate_All with the flags of teams named in round_result; it needs one element
	/// per such team.
	/// </summary>
	public	ShieldMenu[] Group;
	public	int	mode;
	
	// Use this for initialization
	void	Start() {
		if(mode == 0 && !PlayerPrefs.GetString("Mode").Equals("QuickPlay"))
		{
		// An already ended cup keeps End; otherwise Old lets showPointTable draw views later.
		PlayerPrefs.SetString("Game","Complete");
		PlayerPrefs.SetString("FirstTime","No");
		if(!PlayerPrefs.GetString("WorldCup").Equals("End"))
			PlayerPrefs.SetString("WorldCup","Old");
		round = PlayerPrefs.GetInt("round");
			// Must run before the round string is read, because it appends the last match's winner
			// to that string or updates group points.
			PlayerTeamPoints();
		
		// The group's top two are appended to round1 before the elimination check below reads it.
		if(round == 1 && PlayerPrefs.GetInt("groupStage") == 3)
			pointToResult();
		if(round == 1)
			round_result = PlayerPrefs.GetString("round1");
		else if(round == 2)
			round_result = PlayerPrefs.GetString("round2");
		else if(round == 3)
			round_result = PlayerPrefs.GetString("round3");
		else if(round == 4)
			round_result = PlayerPrefs.GetString("round4");
		else if(round == 5)
			round_result = PlayerPrefs.GetString("LocalShortGroup");
		string localShortGroup = PlayerPrefs.GetString("LocalShortGroup");
		foreach(ShieldMenu f 	in	map_Flag){
				if(f.shortGroup.Equals(localShortGroup)){
					f.gameObject.transform.GetChild(0).gameObject.SetActive(true);
				}
			}
		// Eliminated only when the round has results and the local code is missing. Example: round
		// 2, round2 "A1C2", local "B1" comes here; with round2 empty the else branch draws the
		// views instead.
		if(!round_result.Contains(PlayerPrefs.GetString("LocalShortGroup")) && round_result!=string.Empty)
		{
			
			Simulate_All();
			if(round<5)
			winner_panel.transform.GetChild(0).gameObject.SetActive(true);
			PlayerPrefs.SetString("WorldCup", "End");
		}
		else
		{
			// Round_Map activates roundMap itself, so after the third group stage the bracket is
			// built and then hidden again behind the table.
			if(round == 1 && PlayerPrefs.GetInt("groupStage") >0 )
			{
				Point_Table();
				if(PlayerPrefs.GetInt("groupStage") == 3)	
					Round_Map();
				roundMap.SetActive(false);
			}
			else
			{
					// Knockout rounds, and round 1 with no group stage counter, go straight to the
					// bracket.
					Round_Map();
			}
		}
		}
	}
	public	void	showMap()
	{
		// Start reads round only for mode 0, so the button loads it as showPointTable does.
		round = PlayerPrefs.GetInt("round");
		// && binds tighter than ||: the bracket shows in round 1 once groupStage is 3, or in any
		// later round while groupStage is 0.
		if(round == 1 && PlayerPrefs.GetInt("groupStage") == 3 || round>1 && PlayerPrefs.GetInt("groupStage") == 0)
			Round_Map();
	}
	public	void	showPointTable()
	{
		round = PlayerPrefs.GetInt("round");
		if(round == 1)
			round_result = PlayerPrefs.GetString("round1");
		else if(round == 2)
			round_result = PlayerPrefs.GetString("round2");
		else if(round == 3)
			round_result = PlayerPrefs.GetString("round3");
		else if(round == 4)
			round_result = PlayerPrefs.GetString("round4");
		else if(round == 5)
			round_result = PlayerPrefs.GetString("LocalShortGroup");
		string localShortGroup = PlayerPrefs.GetString("LocalShortGroup");
		foreach(ShieldMenu f 	in	map_Flag){
				if(f.shortGroup.Equals(localShortGroup)){
					f.gameObject.transform.GetChild(0).gameObject.SetActive(true);
				}
			}
		// Like the surviving branch of Start but without updating standings, and nothing is drawn
		// unless the WorldCup pref is Old, so an ended cup shows neither view.
		if(round == 1 && PlayerPrefs.GetInt("groupStage")>0 && PlayerPrefs.GetString("WorldCup").Equals("Old"))
		{
			Point_Table();
			if(PlayerPrefs.GetInt("groupStage") == 3)	
				Round_Map();
			roundMap.SetActive(false);
		}
		else	if(PlayerPrefs.GetString("WorldCup").Equals("Old"))
		{
			Round_Map();
		}
	}
	/// <summary>
	/// Fills four rows of pointTable, one per slot of the local group letter: child 0 of a row gets
	/// the team name, children 1 onward one character each of that team's result string. Example:
	/// local "C2" gives keys C1 to C4; a stored "31206" writes 3, 1, 2, 0, 6 into children 1 to 5.
	/// </summary>
	public	void	Point_Table()
	{
		pointTable.SetActive(true);
		string localShortGroup = PlayerPrefs.GetString("LocalShortGroup");
		for(int group=0;group<4;group++)
		{
			string shortGroup = (localShortGroup.ToCharArray()[0]).ToString() + (group+1).ToString();
			string p_point = PlayerPrefs.GetString(shortGroup); 
			foreach(ShieldMenu f 	in	national_Flag){
				// Contains, not equality; break keeps the first matching flag's name.
				if(f.shortGroup.Contains(shortGroup)){
					   pointTable.	transform.GetChild(group).transform.GetChild(0).
						GetComponent<Text>().text	= 	f.nameTeam;
					break;
				}
			}
			int j = 1;

			foreach(char point in p_point.ToCharArray())
			{
				Debug.Log(shortGroup+p_point);
			pointTable.	transform.GetChild(group).transform.GetChild(j).
				GetComponent<Text>().text	= 	point.ToString();
			j++;
			}
		}
	}
	/// <summary>
	/// Builds the bracket by cloning bracket flags onto slot markers: a flag's group letter picks a
	/// side and base slot, each round string containing the team adds a clone at a deeper slot, and
	/// a team missing from the next round's non-empty string is greyed. Clones copy the marker's
	/// anchors and anchored position and share its parent.
	/// </summary>
	public	void	Round_Map()
	{
		roundMap.SetActive(true);
		RectTransform	rectTransform=null;
		string	map_Index = string.Empty;
		int	countIndex= 0;
		int 	countGroup=0;
		string	round1 = PlayerPrefs.GetString("round1");
		string	round2 = PlayerPrefs.GetString("round2");
		string	round3 = PlayerPrefs.GetString("round3");
		string	round4 = PlayerPrefs.GetString("round4");
		string localShortGroup = PlayerPrefs.GetString("LocalShortGroup");
			foreach(ShieldMenu f 	in	map_Flag){
				// map_Index and countIndex live outside the loop, so a code with none of the
				// letters A to H keeps the previous flag's side and base.
				if(f.shortGroup.Contains("A"))
				{
					map_Index = "left";
					countIndex=0;
					rectTransform	=	Map_Left[countIndex].GetComponent<RectTransform>();
				}
				else if(f.shortGroup.Contains("B"))
				{
					map_Index = "left";
					countIndex=5;
					rectTransform	=	Map_Left[countIndex].GetComponent<RectTransform>();
				}
				else if(f.shortGroup.Contains("C"))
				{
					map_Index = "left";
					countIndex=10;
					rectTransform	=	Map_Left[countIndex].GetComponent<RectTransform>();
				}
				else if(f.shortGroup.Contains("D"))
				{
					map_Index = "left";
					countIndex=15;
					rectTransform	=	Map_Left[countIndex].GetComponent<RectTransform>();
				}
				else if(f.shortGroup.Contains("E"))
				{
					map_Index = "right";
					countIndex=0;
					rectTransform	=	Map_Right[countIndex].GetComponent<RectTransform>();
				}
				else if(f.shortGroup.Contains("F"))
				{
					map_Index = "right";
					countIndex=5;
					rectTransform	=	Map_Right[countIndex].GetComponent<RectTransform>();
				}
				else if(f.shortGroup.Contains("G"))
				{
					map_Index = "right";
					countIndex=10;
					rectTransform	=	Map_Right[countIndex].GetComponent<RectTransform>();
				}
				else if(f.shortGroup.Contains("H"))
				{
					map_Index = "right";
					countIndex=15;
					rectTransform	=	Map_Right[countIndex].GetComponent<RectTransform>();
				}
				// Teams absent from a non-empty round1 have the original flag greyed; only teams
				// that advanced get clones.
				if(round >= 1 && !round1.Contains(f.shortGroup) && round1!=string.Empty)
				{
					
				f.gameObject.GetComponent<Image>().color = new Color32(107,107,107,255);
				}
				if(round >= 1 && round1.Contains(f.shortGroup))
				{
					int cIndex = countIndex;
					GameObject flag;
					// Slots 1 and 2 normally take base+0 and slots 3 and 4 base+1. When two
					// adjacent entries of one group both advance, the first of a 1–2 pair moves to
					// base+1 and the first of a 3–4 pair to base+0, so they never share a slot.
					// Example: A1 and A2 advance, A1 lands at base+1, A2 at base+0.
					if(f.shortGroup.Contains("1") || f.shortGroup.Contains("2")){
						// countGroup equals f's index, so countGroup+1 is the next entry and the
						// bound keeps the peek inside 32 entries.
						if(countGroup+1<32){
							if(f.Group_Name.Equals(map_Flag[countGroup+1].Group_Name) && round1.Contains(map_Flag[countGroup+1].shortGroup))
							{
								if(f.shortGroup.Contains("1") && map_Flag[countGroup+1].shortGroup.Contains("2") 
								   || f.shortGroup.Contains("2") && map_Flag[countGroup+1].shortGroup.Contains("1")   )
								{
									cIndex += 1;
								}
							}
						}
						if(map_Index == "right")
						{
							flag = Instantiate(	f.gameObject,Map_Right[cIndex].gameObject.transform.parent);
							flag.	GetComponent<RectTransform>().anchoredPosition	=	Map_Right[cIndex].GetComponent<RectTransform>().anchoredPosition;											
							flag.	GetComponent<RectTransform>().anchorMax			=	Map_Right[cIndex].GetComponent<RectTransform>().anchorMax;											
							flag.	GetComponent<RectTransform>().anchorMin			=	Map_Right[cIndex].GetComponent<RectTransform>().anchorMin;											
						}
						else
						{
							flag = Instantiate(	f.gameObject,Map_Left[cIndex].gameObject.transform.parent);
							flag.	GetComponent<RectTransform>().anchoredPosition	=	Map_Left[cIndex].GetComponent<RectTransform>().anchoredPosition;											
							flag.	GetComponent<RectTransform>().anchorMax			=	Map_Left[cIndex].GetComponent<RectTransform>().anchorMax;											
							flag.	GetComponent<RectTransform>().anchorMin			=	Map_Left[cIndex].GetComponent<RectTransform>().anchorMin;											
						}
					}
					else
					{
						if(countGroup+1<32){
							if(f.Group_Name.Equals(map_Flag[countGroup+1].Group_Name) && round1.Contains(map_Flag[countGroup+1].shortGroup))
							{
								if(f.shortGroup.Contains("3") && map_Flag[countGroup+1].shortGroup.Contains("4") 
								   || f.shortGroup.Contains("4") && map_Flag[countGroup+1].shortGroup.Contains("3")   )
								{
									cIndex -= 1;
								}
							}
						}
						if(map_Index == "right")
						{
							flag = Instantiate(	f.gameObject,Map_Right[cIndex+1].gameObject.transform.parent);
							flag.	GetComponent<RectTransform>().anchoredPosition	=	Map_Right[cIndex+1].GetComponent<RectTransform>().anchoredPosition;											
							flag.	GetComponent<RectTransform>().anchorMax			=	Map_Right[cIndex+1].GetComponent<RectTransform>().anchorMax;											
							flag.	GetComponent<RectTransform>().anchorMin			=	Map_Right[cIndex+1].GetComponent<RectTransform>().anchorMin;											
						}
						else
						{
							flag = Instantiate(	f.gameObject,Map_Left[cIndex+1].gameObject.transform.parent);
							flag.	GetComponent<RectTransform>().anchoredPosition	=	Map_Left[cIndex+1].GetComponent<RectTransform>().anchoredPosition;											
							flag.	GetComponent<RectTransform>().anchorMax			=	Map_Left[cIndex+1].GetComponent<RectTransform>().anchorMax;											
							flag.	GetComponent<RectTransform>().anchorMin			=	Map_Left[cIndex+1].GetComponent<RectTransform>().anchorMin;											
						}
					}

				// The clone, not the original, is greyed when the team is missing from a non-empty
				// round2.
				if(round > 1 && !round2.Contains(f.shortGroup) && round2!=string.Empty)
				{
					
				flag.GetComponent<Image>().color = new Color32(107,107,107,255);
				}
				}
					// Round two survivors get a clone at base+2, round three at base+3, round four
					// at base+4.
					if(round >= 2  && round2.Contains(f.shortGroup))
					{
						GameObject flag;
							if(map_Index == "right")
							{
								flag = Instantiate(	f.gameObject,Map_Right[countIndex+2].gameObject.transform.parent);
								flag.	GetComponent<RectTransform>().anchoredPosition	=	Map_Right[countIndex+2].GetComponent<RectTransform>().anchoredPosition;											
								flag.	GetComponent<RectTransform>().anchorMax			=	Map_Right[countIndex+2].GetComponent<RectTransform>().anchorMax;											
								flag.	GetComponent<RectTransform>().anchorMin			=	Map_Right[countIndex+2].GetComponent<RectTransform>().anchorMin;											
							}
							else
							{
								flag = Instantiate(	f.gameObject,Map_Left[countIndex+2].gameObject.transform.parent);
								flag.	GetComponent<RectTransform>().anchoredPosition	=	Map_Left[countIndex+2].GetComponent<RectTransform>().anchoredPosition;											
								flag.	GetComponent<RectTransform>().anchorMax			=	Map_Left[countIndex+2].GetComponent<RectTransform>().anchorMax;											
								flag.	GetComponent<RectTransform>().anchorMin			=	Map_Left[countIndex+2].GetComponent<RectTransform>().anchorMin;											
							}
						
	
					if(round > 2 && !round3.Contains(f.shortGroup) && round3!=string.Empty)
					{
						
					flag.GetComponent<Image>().color = new Color32(107,107,107,255);
					}
					}
				
					if(round >= 3 && round3.Contains(f.shortGroup))
					{
						GameObject flag;
							if(map_Index == "right")
							{
								flag = Instantiate(	f.gameObject,Map_Right[countIndex+3].gameObject.transform.parent);
								flag.	GetComponent<RectTransform>().anchoredPosition	=	Map_Right[countIndex+3].GetComponent<RectTransform>().anchoredPosition;											
								flag.	GetComponent<RectTransform>().anchorMax			=	Map_Right[countIndex+3].GetComponent<RectTransform>().anchorMax;											
								flag.	GetComponent<RectTransform>().anchorMin			=	Map_Right[countIndex+3].GetComponent<RectTransform>().anchorMin;											
							}
							else
							{
								flag = Instantiate(	f.gameObject,Map_Left[countIndex+3].gameObject.transform.parent);
								flag.	GetComponent<RectTransform>().anchoredPosition	=	Map_Left[countIndex+3].GetComponent<RectTransform>().anchoredPosition;											
								flag.	GetComponent<RectTransform>().anchorMax			=	Map_Left[countIndex+3].GetComponent<RectTransform>().anchorMax;											
								flag.	GetComponent<RectTransform>().anchorMin			=	Map_Left[countIndex+3].GetComponent<RectTransform>().anchorMin;											
							}

					if(round > 3 && !round4.Contains(f.shortGroup) && round4!=string.Empty)
					{
						
					flag.GetComponent<Image>().color = new Color32(107,107,107,255);
					}
					}
				
					if(round >= 4 && round4.Contains(f.shortGroup))
					{
						Debug.Log(round4);
						GameObject flag;
							if(map_Index == "right")
							{
								flag = Instantiate(	f.gameObject,Map_Right[countIndex+4].gameObject.transform.parent);
								flag.	GetComponent<RectTransform>().anchoredPosition	=	Map_Right[countIndex+4].GetComponent<RectTransform>().anchoredPosition;											
								flag.	GetComponent<RectTransform>().anchorMax			=	Map_Right[countIndex+4].GetComponent<RectTransform>().anchorMax;											
								flag.	GetComponent<RectTransform>().anchorMin			=	Map_Right[countIndex+4].GetComponent<RectTransform>().anchorMin;											
							}
							else
							{
								flag = Instantiate(	f.gameObject,Map_Left[countIndex+4].gameObject.transform.parent);
								flag.	GetComponent<RectTransform>().anchoredPosition	=	Map_Left[countIndex+4].GetComponent<RectTransform>().anchoredPosition;											
								flag.	GetComponent<RectTransform>().anchorMax			=	Map_Left[countIndex+4].GetComponent<RectTransform>().anchorMax;											
								flag.	GetComponent<RectTransform>().anchorMin			=	Map_Left[countIndex+4].GetComponent<RectTransform>().anchorMin;											
							}
					}
				// Runs for every flag, but repeating it has the same effect.
				if(round >= 5)
				{
					roundMap.SetActive(false);
					PlayerPrefs.SetString("WorldCup", "End");
				}
				// Keeps countGroup equal to f's index for the next-entry peek.
				countGroup++;
			}
			Debug.Log(round_result);
	}
	/// <summary>
	/// Shows the winner panel and activates one random flag: any national flag when round_result is
	/// empty, otherwise one of the teams named in it, collected into Group in national_Flag order.
	/// The int Random.Range excludes its upper bound, so indices 0 to groupCount-1 can be picked.
	/// </summary>
	public	void	Simulate_All()
	{
		winner_panel.SetActive	(true);
		int	groupCount = 0;
		foreach(ShieldMenu f 	in	national_Flag){
			if(round_result.Contains(f.shortGroup))
				{
				Group[groupCount] = f;
				groupCount++;
				}
			
		}
		if(round_result==string.Empty)
		national_Flag[Random.Range(0, national_Flag.Length)].gameObject.SetActive(true);
		else
		Group[Random.Range(0, groupCount)].gameObject.SetActive(true);
	}
	/// <summary>
	/// Appends to round1 the two top scorers of the local group, judged by the single digit at
	/// index 4 of each result string (char minus 48 gives its value). Comparisons are strict: ties
	/// keep the earlier slot first, and a team with 0 is never picked. Example: digits 3, 6, 6, 1
	/// in group A append "A2A3".
	/// </summary>
	public	void	pointToResult()
	{
		string localShortGroup = PlayerPrefs.GetString("LocalShortGroup");
		string index = string.Empty;
		int 	max = 0; int 	max2 = 0;
		string  team = string.Empty, team2 = string.Empty;
		for(int group=0;group<4;group++)
		{
			string shortGroup = (localShortGroup.ToCharArray()[0]).ToString() + (group+1).ToString();
			string p_point = PlayerPrefs.GetString(shortGroup); 
			int	z =p_point.ToCharArray()[4] - 48;
			if(z > max)
			{
				// A new leader pushes the old leader to second place before the second-place test.
				max2 = max; team2 = team;
				max = z;
				team = shortGroup;
			}
		
			// The team check stops a team that just became leader from also taking second place.
			if(z > max2 && team!=shortGroup)
			{
				max2 = z;
				team2 = shortGroup;
			}

		}
		PlayerPrefs.SetString("round1", PlayerPrefs.GetString("round1") + team + team2);
		Debug.Log(PlayerPrefs.GetString("round1"));
	}
	
	/// <summary>
	/// Folds the last match into saved state, chosen by the round pref. In round 1 with a group
	/// stage counter above 0 it rewrites both teams' result strings digit by digit, GameOver
	/// counting as a visitor win unless timeUp is 1, which is a draw. Otherwise rounds 1 to 4
	/// append the winner's code to their round string, and round 5 shows the winner's flag and ends
	/// the cup.
	/// </summary>
	public	void	PlayerTeamPoints()
	{
		switch(PlayerPrefs.GetInt("round"))
		{
		    case 1: if(PlayerPrefs.GetInt("groupStage") >0 )
				    {
				    	if(PlayerPrefs.GetString("LevelEnd").Equals("GameOver"))
				    	{
				    		// Draw: both teams get +1 at positions 0, 2 and 4. Example: "21013"
				    		// becomes "31114".
				    		if(PlayerPrefs.GetInt("timeUp") == 1)
				    		{
					    		string localShortGroup = PlayerPrefs.GetString("LocalShortGroup");
								string result = string.Empty;int i = 0;
							    string p_point = PlayerPrefs.GetString(localShortGroup);
						    	foreach(char point_1 in p_point.ToCharArray())
				    			{
				    				if(i==0 || i==2  || i==4)
				    				{
				    				result += (point_1 -48 + 1).ToString(); 
				    				}
				    				else
				    				result += point_1.ToString();
				    				i++;
				    			}
						    	PlayerPrefs.SetString(localShortGroup, result);
						    	
						    	localShortGroup = PlayerPrefs.GetString("VisitShortGroup");
						    	result = string.Empty; i = 0;
						    	p_point = PlayerPrefs.GetString(localShortGroup);
						    	foreach(char point_1 in p_point.ToCharArray())
				    			{
				    				if(i==0 || i==2  || i==4)
				    				{
				    				result += (point_1 -48 + 1).ToString(); 
				    				}
				    				else
				    				result += point_1.ToString();
				    				i++;
				    			}
						    	PlayerPrefs.SetString(localShortGroup, result);
						    	
				    		}
				    		else
				    		{
				    			string visitShortGroup = PlayerPrefs.GetString("VisitShortGroup");
						    	string result = string.Empty; int i = 0;
						    	// Visitor win: visitor +1 at positions 0 and 1 and +3 at 4, local
						    	// +1 at 0 and 3. Example: visitor "10001" becomes "21004".
						    	string p_point = PlayerPrefs.GetString(visitShortGroup);
						    	foreach(char point_1 in p_point.ToCharArray())
				    			{
				    				if(i==0 || i==1 )
				    				{
				    				result += (point_1 -48 + 1).ToString(); 
				    				}
				    				else if(i==4)
				    				result += (point_1 -48 + 3).ToString(); 
				    				else
				    				result += point_1.ToString();
				    				i++;
				    			}
						    	PlayerPrefs.SetString(visitShortGroup, result);
						    	visitShortGroup = PlayerPrefs.GetString("LocalShortGroup");
						    	result = string.Empty; i = 0;
						    	p_point = PlayerPrefs.GetString(visitShortGroup);
						    	foreach(char point_1 in p_point.ToCharArray())
				    			{
				    				if(i==0 || i==3)
				    				{
				    				result += (point_1 -48 + 1).ToString(); 
				    				}
				    				else
				    				result += point_1.ToString();
				    				i++;
				    			}
						    	PlayerPrefs.SetString(visitShortGroup, result);
				    			
				    			
				    		}
				    		
				    	}
				    	else
				    	{
						    	// Local win, the branch above with roles swapped.
						    	string localShortGroup = PlayerPrefs.GetString("LocalShortGroup");
						    	string result = string.Empty; int i = 0;
						    	string p_point = PlayerPrefs.GetString(localShortGroup);
						    	foreach(char point_1 in p_point.ToCharArray())
				    			{
				    				if(i==0 || i==1 )
				    				{
				    				result += (point_1 -48 + 1).ToString(); 
				    				}
				    				else if(i==4)
				    				result += (point_1 -48 + 3).ToString(); 
				    				else
				    				result += point_1.ToString();
				    				i++;
				    			}
						    	PlayerPrefs.SetString(localShortGroup, result);
						    	Debug.Log(PlayerPrefs.GetString(localShortGroup));
						    	localShortGroup = PlayerPrefs.GetString("VisitShortGroup");
						    	result = string.Empty; i = 0;
						    	p_point = PlayerPrefs.GetString(localShortGroup);
						    	foreach(char point_1 in p_point.ToCharArray())
				    			{
				    				if(i==0 || i==3)
				    				{
				    				result += (point_1 -48 + 1).ToString(); 
				    				}
				    				else
				    				result += point_1.ToString();
				    				i++;
				    			}
						    	PlayerPrefs.SetString(localShortGroup, result);
						    	Debug.Log(PlayerPrefs.GetString(localShortGroup));
				    	}
					 	string localShortGroup_1 = PlayerPrefs.GetString("LocalShortGroup");
					    // For each of the group's four codes, a non-empty value stored under the
					    // code followed by "1" (string plus int concatenates, so "B2" gives "B21")
					    // replaces the value under the code itself.
					    for(int i=0;i<4;i++)
					    {
						    string shortGroup = (localShortGroup_1.ToCharArray()[0]).ToString() + (i+1).ToString();
						    string shortGroup_changed =  shortGroup + 1;
						    Debug.Log(PlayerPrefs.GetString(shortGroup_changed)+shortGroup_changed);
						    if(!PlayerPrefs.GetString(shortGroup_changed).Equals(string.Empty))
						    {
							    PlayerPrefs.SetString(shortGroup, PlayerPrefs.GetString(shortGroup_changed));
						    }
					    }
				    }
			        else 
				    {
				        // The winner is the visitor on GameOver and the local team otherwise, the
				        // pattern rounds 2 to 4 repeat.
				        if(PlayerPrefs.GetString("LevelEnd").Equals("GameOver"))
					    PlayerPrefs.SetString	("round1",PlayerPrefs.GetString("round1")	+PlayerPrefs.GetString("VisitShortGroup"));
				        else
						PlayerPrefs.SetString	("round1",PlayerPrefs.GetString("round1")	+PlayerPrefs.GetString("LocalShortGroup"));	
				    }
					break;
		    case 2: if(PlayerPrefs.GetString("LevelEnd").Equals("GameOver"))
					PlayerPrefs.SetString	("round2",PlayerPrefs.GetString("round2")	+PlayerPrefs.GetString("VisitShortGroup"));
				    else
					PlayerPrefs.SetString	("round2",PlayerPrefs.GetString("round2")	+PlayerPrefs.GetString("LocalShortGroup"));
					break;
		    case 3: if(PlayerPrefs.GetString("LevelEnd").Equals("GameOver"))
					PlayerPrefs.SetString	("round3",PlayerPrefs.GetString("round3")	+PlayerPrefs.GetString("VisitShortGroup"));
				    else
					PlayerPrefs.SetString	("round3",PlayerPrefs.GetString("round3")	+PlayerPrefs.GetString("LocalShortGroup"));
					break;
		    case 4: if(PlayerPrefs.GetString("LevelEnd").Equals("GameOver"))
					PlayerPrefs.SetString	("round4",PlayerPrefs.GetString("round4")	+PlayerPrefs.GetString("VisitShortGroup"));
				    else
					PlayerPrefs.SetString	("round4",PlayerPrefs.GetString("round4")	+PlayerPrefs.GetString("LocalShortGroup"));
					break;
		    case 5: if(PlayerPrefs.GetString("LevelEnd").Equals("GameOver"))
				    {
						// Final: show the panel, end the cup and activate the first flag whose
						// code contains the winner's code.
						winner_panel.SetActive	(true);
					    PlayerPrefs.SetString("WorldCup", "End");
						foreach(ShieldMenu f 	in	national_Flag){
							if(f.shortGroup.Contains(PlayerPrefs.GetString("VisitShortGroup"))){
								f.gameObject.SetActive(true);
								break;
							}
						}
				    }
			        else 
				    {
						winner_panel.SetActive	(true);
					    PlayerPrefs.SetString("WorldCup", "End");
						foreach(ShieldMenu f 	in	national_Flag){
							if(f.shortGroup.Contains(PlayerPrefs.GetString("LocalShortGroup"))){
								f.gameObject.SetActive(true);
								break;
							}
						}
				    }
					break;
		}
	}
}
