/*
 * Runs the tournament flow: a carousel picks the player's team, then Worldcup advances the saved
 * progress and sets up the next fixture. Progress lives in PlayerPrefs: the "round" and
 * "groupStage" counters, per-team records keyed by the first character of a group code plus 1 to
 * 4, and the "round1" to "round4" strings that collect the short codes of teams going through.
 * Each Worldcup call may reorder the serialized group arrays through loadPreviousRound, then puts
 * the player and the drawn opponent at indexes 0 and 1 through Player_Match, and simulates the
 * remaining fixtures through Simulate_Match. Start first rolls back a step left unfinished so that
 * the next Worldcup call replays it.
 */
using UnityEngine;
using UnityEngine.UI;

public class WorldCup_TeamSelection : MonoBehaviour
{

    /// <summary>
    /// Every selectable team in carousel order; loadPreviousRound and the final scan it for codes
    /// found in saved round strings.
    /// </summary>
    public ShieldMenu[] national_Flag;

    /// <summary>
    /// Index of the flag being shown; Next_Team_Selection and Previous_Team_Selection keep it
    /// within 0 to national_Flag.Length - 1.
    /// </summary>
    public int current_Team_Index;

    public Button Next_TeamSelection_Button;
    public Button Previous_TeamSelection_Button;

    /// <summary>
    /// Static, so the value outlives this instance; it holds a nameTeam, which Player_Match
    /// compares against GameObject names.
    /// </summary>
    public static string Selected_country_Player;
    public static string Selected_country_Opponent;

    /// <summary>
    /// Start compares it with "Local" to decide whether to preset the player's country or the
    /// opponent's.
    /// </summary>
    public string localOrVisit;

    public Material normalMaterial;
    public Material selectMaterial;

    /// <summary>
    /// Worldcup matches it against the literals "GroupA" to "GroupH" to pick playerGroup and the
    /// player's side of the knockout pairing.
    /// </summary>
    public static string Selected_country_Player_Group;

    /// <summary>
    /// Player_Match, changeOrder and loadPreviousRound reorder these arrays in place, and later
    /// rounds read index 0 (and 1) as a group's qualifiers.
    /// </summary>
    public ShieldMenu[] GroupA;
    public ShieldMenu[] GroupB;
    public ShieldMenu[] GroupC;
    public ShieldMenu[] GroupD;
    public ShieldMenu[] GroupE;
    public ShieldMenu[] GroupF;
    public ShieldMenu[] GroupG;
    public ShieldMenu[] GroupH;

    /// <summary>
    /// True runs the knockout-only flow, where groupStage stays 0 and every continue moves straight
    /// to the next round.
    /// </summary>
    public bool Knockout;

    /// <summary>
    /// Round being set up, 1 to 5 in the switch of Worldcup; loadPreviousRound reads it to choose
    /// the previous round's string.
    /// </summary>
    private int round;
    /// <summary>
    /// Group match number 1 to 3, or 0 in knockout mode; in round 1 it is also the index of the
    /// player's opponent.
    /// </summary>
    private int groupStage;
    /// <summary>
    /// Refers to one of GroupA to GroupH rather than a copy, so swaps made through it change that
    /// serialized array.
    /// </summary>
    private ShieldMenu[] playerGroup;

    void Start()
    {
        string group = PlayerPrefs.GetString("LocalShortGroup");
        if (!group.Equals(string.Empty))
        {
            for (int i = 0; i < 4; i++)
            {
                // Char plus string concatenates, so a first character 'A' gives "A1" here and
                // "A11" on the next line: the keys Simulate_Match type 1 writes, cleared for i
                // from 0 to 3.
                string shortGroup = group.ToCharArray()[0] + (i + 1).ToString();
                string shortGroup_changed = shortGroup + 1;
                PlayerPrefs.SetString(shortGroup_changed, string.Empty);
            }
        }

        // Worldcup increments groupStage or round when continuing, so without this rollback the
        // next continue would move past the match left unfinished. Round 1 lowers groupStage (or
        // "round" in knockout) and clears "round1", rounds 2 to 4 clear their own string and lower
        // "round", and any other value changes nothing.
        if (PlayerPrefs.GetString("Game").Equals("UnComplete"))
        {

            int currentRound = PlayerPrefs.GetInt("round");
            if (currentRound == 1)
            {
                // Knockout has no group stage: lowering "round" makes the next continue play the
                // opener again.
                if (Knockout)
                    PlayerPrefs.SetInt("round", PlayerPrefs.GetInt("round") - 1);
                else
                    PlayerPrefs.SetInt("groupStage", PlayerPrefs.GetInt("groupStage") - 1);
                PlayerPrefs.SetString("round1", string.Empty);
            }

            else if (currentRound == 2)
            {
                PlayerPrefs.SetString("round2", string.Empty);
                PlayerPrefs.SetInt("round", PlayerPrefs.GetInt("round") - 1);
            }

            else if (currentRound == 3)
            {
                PlayerPrefs.SetString("round3", string.Empty);
                PlayerPrefs.SetInt("round", PlayerPrefs.GetInt("round") - 1);
            }

            else if (currentRound == 4)
            {
                PlayerPrefs.SetString("round4", string.Empty);
                PlayerPrefs.SetInt("round", PlayerPrefs.GetInt("round") - 1);
            }

            // Rolled back once: the next Worldcup call marks the replay in progress again.
            PlayerPrefs.SetString("Game", "Complete");
        }
        Previous_TeamSelection_Button.interactable = false;
        // Default countries until a team is picked; Continue_WorldCup may overwrite the player's
        // country right after.
        if (localOrVisit == "Local")
        {
            Selected_country_Player = "Brazil";
        }
        else
        {
            Selected_country_Opponent = "Argentina";
        }
        Continue_WorldCup();
    }

    /// <summary>
    /// For a saved cup ("Old") the player's team is fixed: the carousel is frozen and only the flag
    /// whose nameTeam equals the stored "Local" value is shown. Any other value leaves the carousel
    /// as it is.
    /// </summary>
    public void Continue_WorldCup()
    {
        if (PlayerPrefs.GetString("WorldCup").Equals("Old"))
        {
            Selected_country_Player = PlayerPrefs.GetString("Local");

            // Hide the flag currently shown before revealing the saved one, so that only one stays
            // active.
            national_Flag[current_Team_Index].gameObject.SetActive(false);
            Previous_TeamSelection_Button.interactable = false;
            Next_TeamSelection_Button.interactable = false;

            foreach (var item in national_Flag)
            {
                if (item.nameTeam.Equals(Selected_country_Player))
                {
                    item.gameObject.SetActive(true);
                }
            }
        }
    }

    /// <summary>
    /// Moves one flag forward and swaps which flag is active; reaching the last index disables
    /// Next. Example: with 4 flags, going from index 2 to 3 disables Next and leaves Previous
    /// enabled.
    /// </summary>
    public void Next_Team_Selection()
    {
        if (current_Team_Index < national_Flag.Length - 1)
        {
            current_Team_Index++;
            Previous_TeamSelection_Button.interactable = true;
            national_Flag[current_Team_Index].gameObject.SetActive(true);
            national_Flag[current_Team_Index - 1].gameObject.SetActive(false);
            Previous_TeamSelection_Button.interactable = true;
            if (current_Team_Index == national_Flag.Length - 1)
            {
                Next_TeamSelection_Button.interactable = false;
                Previous_TeamSelection_Button.interactable = true;
            }
        }
    }

    public void Previous_Team_Selection()
    {
        
        // Moves one flag back. Next is enabled again on every call, and reaching index 0 disables
        // Previous.
        if (current_Team_Index > 0)
        {
            current_Team_Index--;
            national_Flag[current_Team_Index].gameObject.SetActive(true);
            national_Flag[current_Team_Index+1].gameObject.SetActive(false);
        }
        Next_TeamSelection_Button.interactable = true;
        if (current_Team_Index == 0)
        {
            Previous_TeamSelection_Button.interactable = false;
            Next_TeamSelection_Button.interactable = true;
           
        }
    }

    /// <summary>
    /// Advances the saved progress by one step, then sets up the player's fixture and simulates the
    /// others for the resulting round. A new cup resets everything from the shown flag, while a
    /// saved cup reloads the team from "Local" and "LocalGroup".
    /// </summary>
    public void Worldcup()
    {
        // A finished or never-started cup is marked in progress before anything else, which is the
        // mark Start's rollback checks.
        if (PlayerPrefs.GetString("Game").Equals("Complete") || PlayerPrefs.GetString("Game").Equals(string.Empty))
        {
            PlayerPrefs.SetString("Game", "UnComplete");
        }
        if (PlayerPrefs.GetString("WorldCup").Equals("New"))
        {
            Debug.Log("new");
            Selected_country_Player = national_Flag[current_Team_Index].nameTeam;
            Selected_country_Player_Group = national_Flag[current_Team_Index].Group_Name;
            // Only the first character of this code is used later, to build the per-team record
            // keys.
            PlayerPrefs.SetString("LocalShortGroup", national_Flag[current_Team_Index].shortGroup);
            PlayerPrefs.SetString("round1", string.Empty);
            PlayerPrefs.SetString("round2", string.Empty);
            PlayerPrefs.SetString("round3", string.Empty);
            PlayerPrefs.SetString("round4", string.Empty);
            PlayerPrefs.SetInt("round", 1);
            round = 1;
            // Group mode seeds a five-character digit record for each of the four teams, keyed by
            // the group's first character plus 1 to 4; Simulate_Match type 1 and pointToResult
            // index into these characters.
            if (!Knockout)
            {
                string loc = national_Flag[current_Team_Index].shortGroup;
                string shortGroup1 = loc.ToCharArray()[0] + "1";
                PlayerPrefs.SetString(shortGroup1, "00000");
                string shortGroup2 = loc.ToCharArray()[0]+ "2";
                PlayerPrefs.SetString(shortGroup2, "00000");
                string shortGroup3 = loc.ToCharArray()[0]+ "3";
                PlayerPrefs.SetString(shortGroup3, "00000");
                string shortGroup4 = loc.ToCharArray()[0]+ "4";
                PlayerPrefs.SetString(shortGroup4, "00000");
                PlayerPrefs.SetInt("groupStage", 1);
                groupStage = 1;
            }
            else
            {
                // Knockout mode has no group matches, so the stage counter stays 0.
                PlayerPrefs.SetInt("groupStage", 0);
                groupStage = 0;
            }
        }
        else
        {
            Debug.Log("old");
            Selected_country_Player = PlayerPrefs.GetString("Local");
            Selected_country_Player_Group = PlayerPrefs.GetString("LocalGroup");

            // Knockout continues go straight to the next round and reorder the groups from the
            // previous round's string.
            if (Knockout)
            {
                PlayerPrefs.SetInt("round", PlayerPrefs.GetInt("round")+1);
                round = PlayerPrefs.GetInt("round");
                loadPreviousRound(); 
            }
            else
            {
                // Once three group matches are done, the next continue leaves round 1 for round 2;
                // otherwise it sets up the next group match. Example: stage 2 becomes 3 and round
                // stays 1, and a later continue at stage 3 turns round 1 into 2.
                if (PlayerPrefs.GetInt("groupStage") > 2)
                {
                    PlayerPrefs.SetInt("round", PlayerPrefs.GetInt("round")+1);
                    round = PlayerPrefs.GetInt("round");
                    loadPreviousRound();
                }
                else
                {
                    PlayerPrefs.SetInt("groupStage", PlayerPrefs.GetInt("groupStage")+1);
                    round = 1;
                    groupStage = PlayerPrefs.GetInt("groupStage");
                }
            }
        }

        Debug.Log("stage:" + groupStage);
        Debug.Log("round:" + round);
        
        // Only the exact names "GroupA" to "GroupH" match; any other value leaves playerGroup as
        // it was.
        if (Selected_country_Player_Group == "GroupA")
        {
            playerGroup = GroupA;
        }
        else if (Selected_country_Player_Group == "GroupB")
        {
            playerGroup = GroupB;
        }
        else if (Selected_country_Player_Group == "GroupC")
        {
            playerGroup = GroupC;
        }
        else if (Selected_country_Player_Group == "GroupD")
        {
            playerGroup = GroupD;
        }
        else if (Selected_country_Player_Group == "GroupE")
        {
            playerGroup = GroupE;
        }
        else if (Selected_country_Player_Group == "GroupF")
        {
            playerGroup = GroupF;
        }
        else if (Selected_country_Player_Group == "GroupG")
        {
            playerGroup = GroupG;
        }
        else if (Selected_country_Player_Group == "GroupH")
        {
            playerGroup = GroupH;
        }

        // Player_Match must run before Simulate_Match, because the player's group is simulated
        // from index 2 up, and that leaves out the player and opponent only once Player_Match has
        // moved them to 0 and 1.
        switch (round)
        {
            case 1:
                if (Knockout)
                {
                    // Knockout opener: the opponent is drawn from indexes 1 to Length - 1 of the
                    // player's group, and every group then adds its teams that go through to
                    // "round1".
                    Player_Match(playerGroup, 1, playerGroup.Length);
                    Simulate_Match(GroupA, 0, GroupA.Length, "round1", 2, 0);
                    Simulate_Match(GroupB, 0, GroupB.Length, "round1", 2, 0);
                    Simulate_Match(GroupC, 0, GroupC.Length, "round1", 2, 0);
                    Simulate_Match(GroupD, 0, GroupD.Length, "round1", 2, 0);
                    Simulate_Match(GroupE, 0, GroupE.Length, "round1", 2, 0);
                    Simulate_Match(GroupF, 0, GroupF.Length, "round1", 2, 0);
                    Simulate_Match(GroupG, 0, GroupG.Length, "round1", 2, 0);
                    Simulate_Match(GroupH, 0, GroupH.Length, "round1", 2, 0);
                    Debug.Log(PlayerPrefs.GetString("round1"));
                }
            else
                {
                    // Random.Range(g, g) returns g, so in group match g the opponent is the team
                    // at index g once the player sits at 0; the other two teams' match is then
                    // simulated by type 1 from indexes 2 and up.
                    Player_Match(playerGroup, groupStage, groupStage);
                    Simulate_Match(playerGroup, 2, playerGroup.Length, string.Empty, 1, 1);
                    // After the third group match, every group other than the player's appends two
                    // distinct teams to "round1"; the player's group adds none here in group mode.
                    if (groupStage == 3)
                    {
                        Simulate_Match(GroupA, 0, GroupA.Length, "round1", 2, 0);
                        Simulate_Match(GroupB, 0, GroupB.Length, "round1", 2, 0);
                        Simulate_Match(GroupC, 0, GroupC.Length, "round1", 2, 0);
                        Simulate_Match(GroupD, 0, GroupD.Length, "round1", 2, 0);
                        Simulate_Match(GroupE, 0, GroupE.Length, "round1", 2, 0);
                        Simulate_Match(GroupF, 0, GroupF.Length, "round1", 2, 0);
                        Simulate_Match(GroupG, 0, GroupG.Length, "round1", 2, 0);
                        Simulate_Match(GroupH, 0, GroupH.Length, "round1", 2, 0);
                        Debug.Log(PlayerPrefs.GetString("round1"));
                    }

                }
                break;
            case 2:
                // Random.Range(0, Length - 2) with four teams draws 0 or 1, so each other group
                // sends one of the two teams that loadPreviousRound moved to the front into
                // "round2"; the player meets the other of its group's two, and the player's group
                // adds nothing in round 2.
                Player_Match(playerGroup, 1, playerGroup.Length - 2);
                Simulate_Match(GroupA, 0, GroupA.Length - 2, "round2", 1, 0);
                Simulate_Match(GroupB, 0, GroupB.Length - 2, "round2", 1, 0);
                Simulate_Match(GroupC, 0, GroupC.Length - 2, "round2", 1, 0);
                Simulate_Match(GroupD, 0, GroupD.Length - 2, "round2", 1, 0);
                Simulate_Match(GroupE, 0, GroupE.Length - 2, "round2", 1, 0);
                Simulate_Match(GroupF, 0, GroupF.Length - 2, "round2", 1, 0);
                Simulate_Match(GroupG, 0, GroupG.Length - 2, "round2", 1, 0);
                Simulate_Match(GroupH, 0, GroupH.Length - 2, "round2", 1, 0);
                Debug.Log(PlayerPrefs.GetString("round2"));
                break;

            case 3:
                // Round 3 pairs the index-0 teams of neighbouring groups: A with B in groupAB, C
                // with D in groupCD, E with F in groupEF, and G with H in groupGH.
                ShieldMenu[] groupAB=new ShieldMenu[2];
                ShieldMenu[] groupCD=new ShieldMenu[2];
                ShieldMenu[] groupEF=new ShieldMenu[2];
                ShieldMenu[] groupGH=new ShieldMenu[2];

                groupAB[0] = GroupA[0];
                groupAB[1] = GroupB[0];
                groupCD[0] = GroupC[0];
                groupCD[1] = GroupD[0];
                groupEF[0] = GroupE[0];
                groupEF[1] = GroupF[0];
                groupGH[0] = GroupG[0];
                groupGH[1] = GroupH[0];

                // With two-team arrays, Random.Range(1, 2) always returns 1, so the opponent is
                // the other front team of the pair; each other pair sends one winner to "round3".
                if (Selected_country_Player_Group == "GroupA" || Selected_country_Player_Group == "GroupB")
                {
                    Player_Match(groupAB, 1, groupAB.Length);
                    Simulate_Match(groupCD, 0, groupCD.Length, "round3", 1, 0);
                    Simulate_Match(groupEF, 0, groupEF.Length, "round3", 1, 0);
                    Simulate_Match(groupGH, 0, groupGH.Length, "round3", 1, 0);

                }
                else if (Selected_country_Player_Group == "GroupC" || Selected_country_Player_Group == "GroupD")
                {
                    Player_Match(groupCD, 1, groupCD.Length);
                    Simulate_Match(groupAB, 0, groupAB.Length, "round3", 1, 0);
                    Simulate_Match(groupEF, 0, groupEF.Length, "round3", 1, 0);
                    Simulate_Match(groupGH, 0, groupGH.Length, "round3", 1, 0);
                }
                else if (Selected_country_Player_Group == "GroupE" || Selected_country_Player_Group == "GroupF")
                {
                    Player_Match(groupEF, 1, groupEF.Length);
                    Simulate_Match(groupAB, 0, groupAB.Length, "round3", 1, 0);
                    Simulate_Match(groupCD, 0, groupCD.Length, "round3", 1, 0);
                    Simulate_Match(groupGH, 0, groupGH.Length, "round3", 1, 0);
                }
                else if (Selected_country_Player_Group == "GroupG" || Selected_country_Player_Group == "GroupH")
                {
                    Player_Match(groupGH, 1, groupGH.Length);
                    Simulate_Match(groupAB, 0, groupAB.Length, "round3", 1, 0);
                    Simulate_Match(groupCD, 0, groupCD.Length, "round3", 1, 0);
                    Simulate_Match(groupEF, 0, groupEF.Length, "round3", 1, 0);
                }

                Debug.Log(PlayerPrefs.GetString("round3"));
                break;

            case 4:
                ShieldMenu[] groupAToD=new ShieldMenu[2];
                ShieldMenu[] groupEToH=new ShieldMenu[2];
                // Round 4 splits into an A to D half and an E to H half, keeping a group's front
                // team only if its code appears in "round3"; each half array has room for two
                // entries.
                string round3 = PlayerPrefs.GetString("round3");
                int count1=0,count2=0;
                if(round3.Contains(GroupA[0].shortGroup)){
                    groupAToD[count1]=GroupA[0];
                    count1++;
                }
                if(round3.Contains(GroupB[0].shortGroup)){
                    groupAToD[count1]=GroupB[0];
                    count1++;
                }
                if(round3.Contains(GroupC[0].shortGroup)){
                    groupAToD[count1]=GroupC[0];
                    count1++;
                }
                if(round3.Contains(GroupD[0].shortGroup)){
                    groupAToD[count1]=GroupD[0];
                    count1++;
                }
                if(round3.Contains(GroupE[0].shortGroup)){
                    groupEToH[count2]=GroupE[0];
                    count2++;
                }
                if(round3.Contains(GroupF[0].shortGroup)){
                    groupEToH[count2]=GroupF[0];
                    count2++;
                }
                if(round3.Contains(GroupG[0].shortGroup)){
                    groupEToH[count2]=GroupG[0];
                    count2++;
                }
                if(round3.Contains(GroupH[0].shortGroup)){
                    groupEToH[count2]=GroupH[0];
                    count2++;
                }
                // The player plays in their own half, and the other half's pair sends one winner
                // to "round4".
                if(Selected_country_Player_Group == "GroupA" || Selected_country_Player_Group=="GroupB" || Selected_country_Player_Group == "GroupC" || Selected_country_Player_Group=="GroupD" ){
                    Player_Match(groupAToD,1,groupAToD.Length);
                    Simulate_Match(groupEToH,0,groupEToH.Length,"round4",1,0);
                }
                else{
                    Player_Match(groupEToH,1,groupEToH.Length);
                    Simulate_Match(groupAToD,0,groupAToD.Length,"round4",1,0);
                }
                Debug.Log(PlayerPrefs.GetString("round4"));
                break;

            case 5:
                // Final: the first two flags, in national_Flag order, whose code appears in
                // "round4"; the scan stops at two.
                ShieldMenu[] final=new ShieldMenu[2];
                string round4 = PlayerPrefs.GetString("round4");
                int x=0;
                foreach (var item in national_Flag)
                {
                    if(round4.Contains(item.shortGroup)){
                        final[x]=item;
                        x++;
                        if(x==2){
                            break;
                        }
                    }
                }
                // With two entries, the opponent is always index 1 after the player's swap.
                Player_Match(final,1,final.Length);
                break;

        }
    }

    /// <summary>
    /// Reorders Group in place so the player is at index 0 and the drawn opponent at index 1, and
    /// publishes the opponent through Selected_country_Opponent and "VisitShortGroup". Names are
    /// compared against GameObject names, so each team's GameObject must be named like its
    /// nameTeam.
    /// </summary>
    public void Player_Match(ShieldMenu[] Group, int lowerR, int upperR)
    {
        for (int i = 0; i < Group.Length; i++)
        {
            if (Group[i].name == Selected_country_Player)
            {
                ShieldMenu temp = Group[0];
                Group[0] = Group[i];
                Group[i] = temp;
            }
        }

        // Random.Range on ints excludes upperR and returns lowerR when both are equal; the draw
        // comes after the player's swap, so lowerR 1 keeps the player out. Example: four teams
        // with range 1 to 4 draws 1, 2 or 3.
        int index_Random = UnityEngine.Random.Range(lowerR, upperR);
        Selected_country_Opponent = Group[index_Random].name;
        PlayerPrefs.SetString("VisitShortGroup", Group[index_Random].shortGroup);

        // Moving the opponent to index 1 keeps indexes 2 and up for the teams that Simulate_Match
        // draws from in the player's group.
        for (int i = 0; i < Group.Length; i++)
        {
            if (Group[i].name == Selected_country_Opponent)
            {
                ShieldMenu temp = Group[1];
                Group[1] = Group[i];
                Group[i] = temp;
            }
        }
    }

    /// <summary>
    /// Type 0 appends the short codes of teams going through to the PlayerPrefs string named by
    /// path, and matches is how many distinct teams it adds for a group other than the player's.
    /// Type 1 plays one group match between the teams at indexes 2 and 3 and writes their updated
    /// records.
    /// </summary>
    public void Simulate_Match(ShieldMenu[] Group, int lowerR, int upperR, string path, int matches, int type)
    {
        if (type == 0)
        {
            // Group[0] decides which group this is. For the player's group, only indexes lowerR +
            // 2 and up are drawn, which leaves out the player and opponent, and nothing is added
            // in knockout round 2 or group rounds 1 and 2.
            if (Selected_country_Player_Group == Group[0].Group_Name)
            {
                if (Knockout)
                {
                    if (round!=2)
                    {
                        PlayerPrefs.SetString(path, PlayerPrefs.GetString(path) + Group[UnityEngine.Random.Range(lowerR + 2, upperR)].shortGroup);
                    }

                        
                }
                else
                {
                    if (round != 2 && round!=1)
                    {
                        PlayerPrefs.SetString(path, PlayerPrefs.GetString(path) + Group[UnityEngine.Random.Range(lowerR + 2, upperR)].shortGroup);
                    }
                }
            }
            else
            {
                PlayerPrefs.SetString(path, PlayerPrefs.GetString(path) + Group[UnityEngine.Random.Range(lowerR, upperR)].shortGroup);

                // Each further pick is drawn again while its code already occurs anywhere in the
                // path string, so the codes come out distinct; the loop ends only when such a code
                // is drawn, so the range must hold at least matches teams not yet listed.
                for (int i = 1; i < matches; i++)
                {
                    string temp = Group[UnityEngine.Random.Range(lowerR, upperR)].shortGroup;
                    while (PlayerPrefs.GetString(path).Contains(temp))
                    {
                        temp = Group[UnityEngine.Random.Range(lowerR, upperR)].shortGroup;
                    }
                    PlayerPrefs.SetString(path, PlayerPrefs.GetString(path) + temp);
                }
            }
        }
        else if (type == 1)
        {
            // The team at teamIndex wins; its record is read from the key equal to its short code,
            // and the result goes to that key with 1 appended.
            int teamIndex = UnityEngine.Random.Range(lowerR, upperR);
            string key = Group[teamIndex].shortGroup;
            string record = string.Empty;
            int position = 0;
            string roundHistory = PlayerPrefs.GetString(key);
            // Each character is a digit, and subtracting 48 ('0') gives its value. The winner gets
            // +1 at positions 0 and 1 and +3 at position 4, which pointToResult reads as points.
            // Example: "00000" becomes "11003".
            foreach (var item in roundHistory.ToCharArray())
            {
                    if(position==0 || position==1){
                        record += (item - 48 + 1).ToString(); 
                    }else if(position==4){
                        record += (item - 48 + 3).ToString(); 

                    }else
                    {
                        record += item;
                    }
                position++;
            }
            key = key + 1;
            PlayerPrefs.SetString(key, record);
            Debug.Log(PlayerPrefs.GetString(key)+key);
            teamIndex++;
            
            // Picks the other of indexes 2 and 3: 2 becomes 3, and 3 becomes 4 % 2 + 2 = 2. This
            // relies on the two teams sitting at exactly those indexes.
            teamIndex = teamIndex % 2 + 2;

            key = Group[teamIndex].shortGroup;
            record = string.Empty;
            position = 0;
             roundHistory = PlayerPrefs.GetString(key);
            foreach (var item in roundHistory.ToCharArray())
            {
                // The second team gets +1 at positions 0 and 3 only, so "00000" becomes "10010".
                if(position==0 || position==3){
                        record += (item - 48 + 1).ToString(); 
                    }else
                    {
                        record += item;
                    }
                position++;
            }
            key = key + 1;
            PlayerPrefs.SetString(key, record);
            Debug.Log(PlayerPrefs.GetString(key) + key);
        }
    }

    /// <summary>
    /// Reads the string of the round before this.round ("round1" for round 2, up to "round4" for
    /// round 5) and moves every listed team to the front of its group. Rounds outside 2 to 5, or an
    /// empty string, change nothing.
    /// </summary>
    public void loadPreviousRound()
    {
        string previousRound = string.Empty;
        switch (round)
        {
            case 2:
                previousRound = PlayerPrefs.GetString("round1");
                break;
            case 3:
                previousRound = PlayerPrefs.GetString("round2");
                break;
            case 4:
                previousRound = PlayerPrefs.GetString("round3");
                break;
            case 5:
                previousRound = PlayerPrefs.GetString("round4");
                break;
        }
        if (previousRound != string.Empty)
        {
            foreach (var item in national_Flag)
            {
                if (previousRound.Contains(item.shortGroup))
                {
                    // Pushing the current front team to index 1 and then pulling the listed team
                    // to 0 leaves a group's two listed teams at 0 and 1, in whatever order they
                    // are found. Example: with [a,b,c,d], listing c gives [c,a,b,d], and then
                    // listing a gives [a,c,b,d].
                    switch (item.Group_Name)
                    {
                        case "GroupA":
                            changeOrder(GroupA, GroupA[0], 1);
                            changeOrder(GroupA, item, 0);
                            break;
                        case "GroupB":
                            changeOrder(GroupB, GroupB[0], 1);
                            changeOrder(GroupB, item, 0);
                            break;
                        case "GroupC":
                            changeOrder(GroupC, GroupC[0], 1);
                            changeOrder(GroupC, item, 0);
                            break;
                        case "GroupD":
                            changeOrder(GroupD, GroupD[0], 1);
                            changeOrder(GroupD, item, 0);
                            break;
                        case "GroupE":
                            changeOrder(GroupE, GroupE[0], 1);
                            changeOrder(GroupE, item, 0);
                            break;
                        case "GroupF":
                            changeOrder(GroupF, GroupF[0], 1);
                            changeOrder(GroupF, item, 0);
                            break;
                        case "GroupG":
                            changeOrder(GroupG, GroupG[0], 1);
                            changeOrder(GroupG, item, 0);
                            break;
                        case "GroupH":
                            changeOrder(GroupH, GroupH[0], 1);
                            changeOrder(GroupH, item, 0);
                            break;
                    }
                }
            }
        }
    }

    /// <summary>
    /// Swaps Item into Group[Index] and puts the previous occupant where Item was. Matching uses
    /// the GameObject name against Item.nameTeam and skips position Index, so an Item already at
    /// Index or absent from Group leaves the array untouched; the first match ends the loop.
    /// </summary>
    public void changeOrder(ShieldMenu[] Group, ShieldMenu Item, int Index)
    {
        for (int i = 0; i < Group.Length; i++)
        {
            if (Group[i].name == Item.nameTeam && i!=Index)
            {
                ShieldMenu temp = Group[Index];
                Group[Index] = Item;
                Group[i] = temp;
                break;
            }
        }
    }

    /// <summary>
    /// Picks the two best records of the player's group by the points digit at position 4 and
    /// appends their keys to "round1". Each record needs at least five characters, as the new-cup
    /// setup in Worldcup writes them. Only strictly higher points count, so ties keep the earlier
    /// key and a team with 0 points is never picked. Example: points 9, 6, 3 and 0 for keys A1 to
    /// A4 append "A1A2".
    /// </summary>
    public void pointToResult()
    {
        string group = PlayerPrefs.GetString("LocalShortGroup");
        string gameScore=string.Empty;
        int maxPoint=0,max2Point=0;
        string maxTeam="",max2Team="";
        for (int i = 0; i < 4; i++)
        {
            // Same key scheme as the seeding in Worldcup: the first character of LocalShortGroup
            // plus 1 to 4.
            string shortGroup = group.ToCharArray()[0] + (i + 1).ToString();
            string roundHistory =PlayerPrefs.GetString(shortGroup);
            int tempPoint=roundHistory.ToCharArray()[4]-48;

            if(tempPoint>maxPoint){
                max2Point=maxPoint;
                max2Team=maxTeam;
                maxPoint=tempPoint;
                maxTeam=shortGroup;
            }
            if(tempPoint>max2Point && maxTeam!=shortGroup){
                max2Point=tempPoint;
                max2Team=shortGroup;
            }
        }
        PlayerPrefs.SetString("round1",PlayerPrefs.GetString("round1")+maxTeam+max2Team);
        Debug.Log(PlayerPrefs.GetString("round1"));
    }
}
