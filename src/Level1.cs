/// <summary>
/// Runs one escape-room level driven by word-card answers. Start fills a 25-entry answer table:
/// each entry holds a three-number Ans key, its dialogue lines in Chinese or English, any card
/// objects it unlocks, and display flags. It also prepares a three-slot state array that tracks
/// where the table and rod are and where the speaker stands. GetDialogue matches an Ans against the
/// table, checks and updates that state, plays a sound and returns one line of text. GetValidAns
/// returns the matching entry, and SetTextDisplayedToTrue marks an entry as shown so later matches
/// return its repeat text. Start must run before any of these calls, and GetValidAns shows the
/// has_new_card flag only after GetDialogue has set it.
/// </summary>
public class Level1 : ILevel {

	/// <summary>
	/// Its direct children, in hierarchy order, supply the AudioSources. GetDialogue plays indices
	/// 0–5 and 10–12, so it needs at least thirteen children, each with an AudioSource, or playback
	/// throws.
	/// </summary>
	public UnityEngine.GameObject SFX_holder;
	/// <summary>
	/// Filled once in Start. By use: 0 trying the locked door, 1 moving the table, 2 stepping onto
	/// the table or climbing the rod, 3 the drawer, 4 the ceiling board, 5 escaping, 10 moving the
	/// rod to the door, the window or the speaker, 11 standing the rod on the table edge, 12
	/// opening the window the first time.
	/// </summary>
	UnityEngine.AudioSource[] SFX_list;
	/// <summary>
	/// Card objects attached in Start to the entries with the same number: two each for ids 1 and
	/// 2, and one each for ids 6, 9, 10, 12 and 16. Only the elements Start reads need to be
	/// assigned.
	/// </summary>
	public UnityEngine.GameObject[] d1_card = new UnityEngine.GameObject[2];
	public UnityEngine.GameObject[] d2_card = new UnityEngine.GameObject[2];
    public UnityEngine.GameObject[] d6_card = new UnityEngine.GameObject[1];
    public UnityEngine.GameObject[] d9_card = new UnityEngine.GameObject[1];
    public UnityEngine.GameObject[] d10_card = new UnityEngine.GameObject[1];
    public UnityEngine.GameObject[] d12_card = new UnityEngine.GameObject[1];
    public UnityEngine.GameObject[] d16_card = new UnityEngine.GameObject[1];
    
    

    /// <summary>
    /// The index equals the entry's id. GetDialogue addresses entries by fixed index, so reordering
    /// entries changes which checks apply to which answer.
    /// </summary>
    protected override Valid_ans[] _valid_ans_list { get; set; }
    /// <summary>
    /// Slot 0 is the table: -1 unmoved, 0 at the door, 1 at the window, 2 beside the rod, 3 beside
    /// the speaker. Slot 1 is the rod: -1 not yet placed, 0 at the door, 1 at the window, 2 leaning
    /// on the table edge, 3 beside the speaker. Slot 2 is the speaker: -1 at start, 0 at the door,
    /// 1 on the table by the window, 2 on the rod, 3 beside the table. GetDialogue changes a slot
    /// only on a successful action.
    /// </summary>
    protected override int[] _movable_item_state { get; set; }
    override public string congraz_ch { get; set; }
    override public string congraz_eng { get; set; }

    /// <summary>
    /// Start sets this to false. Only a successful id17 in GetDialogue sets it to true, and nothing
    /// here sets it back.
    /// </summary>
    override public bool level_complete { get; set; }

    /// <summary>
    /// Unity calls this once before the first frame update. GetDialogue, GetValidAns and
    /// SetTextDisplayedToTrue all index arrays built here, so calling them earlier throws.
    /// </summary>
    void Start()
    {
        // The array is sized by the child count, and GetChild(i) follows hierarchy order, so
        // reordering children changes which sound each index plays.
        SFX_list = new UnityEngine.AudioSource[SFX_holder.transform.childCount];
        for (int i = 0; i < SFX_list.Length; i++)
        {
            SFX_list[i] = SFX_holder.transform.GetChild(i).GetComponent<UnityEngine.AudioSource>();
        }
        congraz_ch = "（第一獄完）";
        congraz_eng = "(End of First Prison)";
        level_complete = false;
        //create a list to store the valid ans
        //initialize the valid ans list
        _valid_ans_list = new Valid_ans[25];
        // Every slot starts at -1, meaning nothing has been moved or climbed yet.
        _movable_item_state = new int[3];
        for (int i = 0; i < _movable_item_state.Length; i++)
        {
            _movable_item_state[i] = -1;
        }
        // Every entry starts valid, with empty card and dialogue lists and both flags false. Only
        // the fallback in GetValidAns produces an invalid entry.
        for (int i = 0; i < _valid_ans_list.Length; i++)
        {
            // Storing the index as the id lets a caller of GetValidAns tell which entry matched.
            _valid_ans_list[i].id = i;
            _valid_ans_list[i].card = new System.Collections.Generic.List<UnityEngine.GameObject>();
            _valid_ans_list[i].dialog_s = new System.Collections.Generic.List<string>();
            _valid_ans_list[i].text_displayed = false;
            // GetDialogue sets this to true the first time an unlocking answer is shown. No code
            // here clears it.
            _valid_ans_list[i].has_new_card = false;
            _valid_ans_list[i].isValid = true;
        }
		//mapping valid ans with game object
		_valid_ans_list[1].card.Add(d1_card[0]); //I inspect the door, open the door (id1)
		_valid_ans_list[1].card.Add(d1_card[1]);
		_valid_ans_list[2].card.Add(d2_card[0]); //I see table and window (id2)
		_valid_ans_list[2].card.Add(d2_card[1]);
		_valid_ans_list[6].card.Add(d6_card[0]); //I open window (id6)
		_valid_ans_list[9].card.Add(d9_card[0]); //I find drawer (id9)
		_valid_ans_list[10].card.Add(d10_card[0]); //I open drawer (id10)
		_valid_ans_list[12].card.Add(d12_card[0]); //I climb rod (id12)
		_valid_ans_list[16].card.Add(d16_card[0]); //I open ceiling (id16)

        // Keys are compared with Same. GetValidAns takes the first matching index, while
        // GetDialogue tests ids 18, 7, 14, 15, 11 and 21 before the others. A duplicate key could
        // therefore make the two methods pick different entries, so each triple must stay unique.
        _valid_ans_list[0].ans = new Ans(0, 3, 1); //find myself
        
        _valid_ans_list[1].ans = new Ans(0, 3, 2); // inspect the door
        _valid_ans_list[2].ans = new Ans(0, 4, 1); //see table and window. if the player alrdy see, it should give an reminder of the options 
		_valid_ans_list[3].ans = new Ans(0, 3, 7); //step on the table and reach out to window
        // Ids 4, 5, 8, 13, 19 and 20 are plain descriptions. Each has one line and no state
        // checks.
        _valid_ans_list[4].ans = new Ans(0, 4, 2); 
        _valid_ans_list[5].ans = new Ans(0, 5, 2);
        _valid_ans_list[6].ans = new Ans(0, 5, 7);
		_valid_ans_list[7].ans = new Ans(6, 3, 7); //move the table to the window
        _valid_ans_list[8].ans = new Ans(0, 4, 7);
        _valid_ans_list[9].ans = new Ans(0, 4, 6);
        _valid_ans_list[10].ans = new Ans(0, 5, 9);
		_valid_ans_list[11].ans = new Ans(10, 3, 7); //move the rod to the window
        _valid_ans_list[12].ans = new Ans(0, 8, 10);
        _valid_ans_list[13].ans = new Ans(0, 4, 11);
		_valid_ans_list[14].ans = new Ans(6, 3, 10); //move the table to the rod
		_valid_ans_list[15].ans = new Ans(10, 3, 2); //move the rod to the door
        _valid_ans_list[16].ans = new Ans(0, 5, 11);
        _valid_ans_list[17].ans = new Ans(12, 5, 2);
		_valid_ans_list[18].ans = new Ans(6, 3, 2); //move the table to the door
        _valid_ans_list[19].ans = new Ans(0, 4, 9);
        _valid_ans_list[20].ans = new Ans(0, 4, 10);
		_valid_ans_list[21].ans = new Ans(10, 3, 6); //move the rod to the table
		_valid_ans_list[22].ans = new Ans(6, 3, 0); //move the table to me
		_valid_ans_list[23].ans = new Ans(10, 3, 0); //move the rod to me
		_valid_ans_list[24].ans = new Ans(0, 3, 6); //move to table

		// The language is read once here, so changing it later does not rebuild the lines.
		// GetDialogue picks lines by position, so both branches must add the same number of lines
		// per id in the same order; for example, id7 needs exactly five lines, indices 0 to 4.
		if (menu.isChinese){
			_valid_ans_list[0].dialog_s.Add("...我本來就被困在這密室。");
			// For id1, index 0 is the first inspection that grants cards, 1 is the repeat, 2 is
			// the table blocking the door, and 3 is the rod blocking it.
			_valid_ans_list[1].dialog_s.Add("我「檢視」這道門，但很不幸門無法被「開啟」。（獲得「檢視」、「開啟」）");
			_valid_ans_list[1].dialog_s.Add("我走到門前面，這不是自動門...。");
			_valid_ans_list[1].dialog_s.Add("桌子現在放在門前面，我必須先將桌子移開才能移動到門前。");
			_valid_ans_list[1].dialog_s.Add("竿子現在放在門前面，我必須先將竿子移開才能移動到門前。");
			_valid_ans_list[2].dialog_s.Add("我看見密室內有一張「桌子」與一扇「窗戶」。（獲得「桌子」、「窗戶」）");
			_valid_ans_list[2].dialog_s.Add("我看到密室有一道門與一扇窗戶，就是這樣。");
			_valid_ans_list[3].dialog_s.Add("窗戶太高，我到不了，我需要有東西墊我上去...");
			// For id3, index 1 is the only success; 0, 2, 3 and 4 are refusals chosen by where the
			// table and rod are.
			_valid_ans_list[3].dialog_s.Add("我踩上桌子，到窗戶旁邊了，然後呢？...");
			_valid_ans_list[3].dialog_s.Add("我踩上竿子，但竿子感覺要從牆上滑下來，我掉下來了...");
			_valid_ans_list[3].dialog_s.Add("我踩上竿子，但竿子感覺將要從桌子邊緣滑落，我掉了下來...");
			_valid_ans_list[3].dialog_s.Add("竿子好像太長了，要移動到窗邊好像用桌子的高度就夠了，可以先把竿子移開。我的觀察啦。");
			_valid_ans_list[4].dialog_s.Add("這是一道鐵門，需要一把鑰匙。");
			_valid_ans_list[5].dialog_s.Add("我用徒手試過了，門是鎖著的...");
			_valid_ans_list[6].dialog_s.Add("我現在離窗戶比較遠，我需要先移動到窗戶。");
			_valid_ans_list[6].dialog_s.Add("我開啟了窗戶，我發現窗邊有一張「爬上」詞卡。除了這個，外面都被磚頭封鎖，沒有別的。（獲得「爬上」）");
			_valid_ans_list[6].dialog_s.Add("我已經開過窗戶了，窗戶外面被磚頭封住，出不去。");
			_valid_ans_list[7].dialog_s.Add("OK! 我將桌子移動到了窗戶下。");
			_valid_ans_list[7].dialog_s.Add("無法移動桌子。現在桌子的邊緣正在支撐竿子，我必須先移開竿子。");
			_valid_ans_list[7].dialog_s.Add("沒辦法移動桌子到窗戶。竿子目前放在窗戶下面，我必須先移開竿子。");
			_valid_ans_list[7].dialog_s.Add("桌子已經被搬到窗邊了，我現在正踩著桌子！");
			_valid_ans_list[7].dialog_s.Add("無法移動桌子。我現在正爬在竿子上！");
			_valid_ans_list[8].dialog_s.Add("窗戶在房內很高的地方。");
			_valid_ans_list[9].dialog_s.Add("桌子底下有一個「抽屜」。（獲得「抽屜」）");
			_valid_ans_list[9].dialog_s.Add("桌子底下有一個抽屜，沒有別的了。");
			_valid_ans_list[10].dialog_s.Add("抽屜裡面有一張「竿子」詞卡。（獲得「竿子」）");
			_valid_ans_list[10].dialog_s.Add("抽屜裡面沒有東西了。");
			_valid_ans_list[11].dialog_s.Add("我將竿子移至窗戶並架在窗戶旁邊的牆上。");
			_valid_ans_list[11].dialog_s.Add("無法將竿子移動到窗邊，桌子已經被移動到窗下，我必須先移開桌子。");
			_valid_ans_list[11].dialog_s.Add("無法移動竿子。現在竿子正夾在桌子與門之間，我必須先移開桌子。");
			_valid_ans_list[11].dialog_s.Add("無法移動竿子。我現在正爬在竿子上！");
			_valid_ans_list[11].dialog_s.Add("無法移動竿子。我現在正踩在桌子上！");
			_valid_ans_list[12].dialog_s.Add("我爬上了竿子，看到「天花板」。（獲得「天花板」）");
			_valid_ans_list[12].dialog_s.Add("我用雙手爬上竿子；但竿子沒有牆以外的依靠，我掉了下來...");
			_valid_ans_list[12].dialog_s.Add("竿子要擺哪裡？");
			_valid_ans_list[12].dialog_s.Add("我爬上了竿子，只有看到天花板，沒有別的。");
			_valid_ans_list[12].dialog_s.Add("正當我爬上竿子時，竿子從桌子的邊緣滑落...。也許我應該試試其他固定竿子的方式？");
			_valid_ans_list[13].dialog_s.Add("天花板是用板子鋪出來的。門上面的天花板有一塊鬆落。");
			_valid_ans_list[14].dialog_s.Add("我將桌子移至竿子邊，用桌子與牆將竿子固定住。");
			_valid_ans_list[14].dialog_s.Add("無法移動桌子到竿子邊。現在桌子的邊緣正在支撐竿子，我必須先移開竿子放在某處。");
			_valid_ans_list[14].dialog_s.Add("無法將桌子移動到竿子旁邊，我必須先將竿子依靠在某處。");
			_valid_ans_list[14].dialog_s.Add("無法移動桌子到竿子邊。我現在正踩著桌子！");
			_valid_ans_list[15].dialog_s.Add("我將竿子移動至門並架在門上。");
			_valid_ans_list[15].dialog_s.Add("無法移動竿子到門前。桌子正放在門前面，我必須先把桌子移開。");
			_valid_ans_list[15].dialog_s.Add("無法移動竿子到門前。現在竿子正夾在桌子與窗戶的牆壁之間，我必須先移開桌子。");
			_valid_ans_list[16].dialog_s.Add("窗戶上方的天花板無法開啟。");
			_valid_ans_list[16].dialog_s.Add("我打開了門上方的天花板，裡面有一把「鑰匙」。（獲得「鑰匙」）");
			_valid_ans_list[16].dialog_s.Add("天花板太高，我到不了。我需要爬東西。");
			_valid_ans_list[16].dialog_s.Add("我打開了門上面的天花板，找到一把鑰匙，沒有別的。");
			_valid_ans_list[17].dialog_s.Add("門打開了！我逃出去了！");
			_valid_ans_list[17].dialog_s.Add("我與門有一段距離，我必須先移動到門才能嘗試用鑰匙開門。");
			_valid_ans_list[18].dialog_s.Add("我將桌子移至門邊。");
			_valid_ans_list[18].dialog_s.Add("無法移動桌子到門旁邊。竿子正放在門前面，必須先將竿子移開。");
			_valid_ans_list[18].dialog_s.Add("無法移動桌子到門旁邊。竿子正依靠著桌子邊緣，必須先將竿子移開。");
			_valid_ans_list[18].dialog_s.Add("無法移動桌子到門旁邊。我正在踩著桌子！");
			_valid_ans_list[19].dialog_s.Add("這是一個木製的抽屜，好像沒有鎖頭。");
			_valid_ans_list[20].dialog_s.Add("這是一把很長的竿子。如果要爬這個竿子會很不穩，需要其他東西做為依靠。");
			_valid_ans_list[21].dialog_s.Add("我將竿子移至桌子，並架在桌子的邊緣。");
			_valid_ans_list[21].dialog_s.Add("無法移動竿子到桌子邊。現在竿子正夾在桌子與窗戶的牆壁之間，我必須先移開桌子。");
			_valid_ans_list[21].dialog_s.Add("無法移動竿子至桌子。現在竿子正夾在桌子與門之間，我必須先移開桌子。");
			_valid_ans_list[22].dialog_s.Add("無法移動桌子到我身邊。現在桌子正在支撐竿子，需要先移開竿子才能移動桌子。");
			_valid_ans_list[22].dialog_s.Add("無法移動桌子到我身邊。我現在正踩著桌子！");
			_valid_ans_list[22].dialog_s.Add("無法移動桌子到我身邊。我現在正爬在竿子上！");
			_valid_ans_list[22].dialog_s.Add("我將桌子移動到我身邊。");
			_valid_ans_list[23].dialog_s.Add("無法移動竿子到我身邊。我正在爬竿子！");
			_valid_ans_list[23].dialog_s.Add("無法移動竿子到我身邊。竿子正夾在桌子與窗戶旁邊的牆壁之間，我要先移開桌子。");
			_valid_ans_list[23].dialog_s.Add("無法移動竿子到我身邊。竿子正夾在桌子與門之間，我要先移開桌子。");
			_valid_ans_list[23].dialog_s.Add("我將竿子移動到我身邊。");
			_valid_ans_list[24].dialog_s.Add("我移動到桌子旁邊了！");
		}else{//eng
			// Mirrors the Chinese block line for line, so indices match between the languages.
			_valid_ans_list[0].dialog_s.Add("...I am here, right now!");
			_valid_ans_list[1].dialog_s.Add("I \"inspect\" this door, but unfortunately, it can't be \"open\". (obtain \"inspect\" and \"open\")");
			_valid_ans_list[1].dialog_s.Add("I walk to the door, unfortunately, it is not an automatic door...");
			_valid_ans_list[1].dialog_s.Add("The table is now in front of the door, I have to move the table away first so that I can move to the door.");
			_valid_ans_list[1].dialog_s.Add("The rod is now in front of the door, I have to move the rod away first so that I can move to the door.");
			_valid_ans_list[2].dialog_s.Add("I saw there are one \"table\" and one \"window\" in the room. (obtain \"table\" and \"window\")");
			_valid_ans_list[2].dialog_s.Add("I saw there is a door and a window in the room, that's it.");
			_valid_ans_list[3].dialog_s.Add("Window is too high, I am not able to go up there...");
			_valid_ans_list[3].dialog_s.Add("I stepped on the table and reached to the window, now what?...");
			_valid_ans_list[3].dialog_s.Add("I stepped on the rod; but the rod was about to fall off from the wall, I fell down...");
			_valid_ans_list[3].dialog_s.Add("I stepped on the rod; but the rod was about to fall off from the table, I fell down...");
			_valid_ans_list[3].dialog_s.Add("The rod is too long for the window, I think table would be high enough to reach the window, moving the rod away would be better. imao");
			_valid_ans_list[4].dialog_s.Add("It is an iron door, needs a key.");
			_valid_ans_list[5].dialog_s.Add("I have tried with my bare hands, the door is locked...");
			_valid_ans_list[6].dialog_s.Add("I am far away from the window, I have to move to the window first in order to open the window.");
			_valid_ans_list[6].dialog_s.Add("I opened the window, I found that there is a \"climb\" card beside the window. Apart from that, the window has been sealed by bricks, nothing else. (obtain \"climb\")");
			_valid_ans_list[6].dialog_s.Add("I had opened that window before. Outside the window, it was sealed by bricks, I couldn't get out.");
			_valid_ans_list[7].dialog_s.Add("OK! I have moved the table to the window.");
			_valid_ans_list[7].dialog_s.Add("I can't move the table. The table is supporting the rod, I have to move the rod away first.");
			_valid_ans_list[7].dialog_s.Add("I can't move the table to the window. The rod had been moved to the window, I have to move the rod away first.");
			_valid_ans_list[7].dialog_s.Add("The table has been moved to the window, and I am standing on the table now!");
			_valid_ans_list[7].dialog_s.Add("I can't move the table, I am climbing the rod!");
			_valid_ans_list[8].dialog_s.Add("The window is very high up in the room.");
			_valid_ans_list[9].dialog_s.Add("There is a \"drawer\" under the table. (obtain \"drawer\")");
			_valid_ans_list[9].dialog_s.Add("There is a drawer under the table, nothing else.");
			_valid_ans_list[10].dialog_s.Add("There is a \"rod\" card in the drawer. (obtain \"rod\")");
			_valid_ans_list[10].dialog_s.Add("The drawer is empty now.");
			_valid_ans_list[11].dialog_s.Add("I move the rod to the window.");
			_valid_ans_list[11].dialog_s.Add("I can't move the rod to the window, the table had been moved to the window, I need to move the table away first.");
			_valid_ans_list[11].dialog_s.Add("I can't move the rod to the window. The rod is clamped between the table and the door, I have to move the table away first.");
			_valid_ans_list[11].dialog_s.Add("I can't move the rod, I am climbing the rod!");
			_valid_ans_list[11].dialog_s.Add("I can't move the rod, I am standing on the table!");
			_valid_ans_list[12].dialog_s.Add("I have climbed the rod, I can see the \"ceiling\". (obtain \"ceiling\")");
			_valid_ans_list[12].dialog_s.Add("I climbed the rod using my hands; but the rod had nothing to support it except the wall, I fell down...");
			_valid_ans_list[12].dialog_s.Add("Where should I put the rod?");
			_valid_ans_list[12].dialog_s.Add("I had climbed the rod, I only saw the ceiling, nothing else.");
			_valid_ans_list[12].dialog_s.Add("When I am climbing the rod, the rod slides off the table....Maybe I should try the other way around?");
			_valid_ans_list[13].dialog_s.Add("The ceiling is made up of boards. There is a loosing one on top of the door.");
			_valid_ans_list[14].dialog_s.Add("I move the table to the rod, make the table and the wall fix the rod.");
			_valid_ans_list[14].dialog_s.Add("I can't move the table to the rod. The table is supporting the rod, I have to move the rod away to other place first.");
			_valid_ans_list[14].dialog_s.Add("I can't move the table to the rod, the rod needs to rely on something first.");
			_valid_ans_list[14].dialog_s.Add("I can't move the table to the rod, I am stepping on the table now!.");
			_valid_ans_list[15].dialog_s.Add("I move the rod to the door.");
			_valid_ans_list[15].dialog_s.Add("I can't move the rod to the door. The table had been moved to the door, I have to move the table away first.");
			_valid_ans_list[15].dialog_s.Add("I can't move the rod to the door. The rod is clamped between the table and the wall beside the window, I have to move the table away first.");
			_valid_ans_list[16].dialog_s.Add("The ceiling board on top of the window couldn't be open.");
			_valid_ans_list[16].dialog_s.Add("I have opened the ceiling board on top of the door, there is a \"key\" in it. (obtain \"key\")");
			_valid_ans_list[16].dialog_s.Add("The ceiling is too high, I can't reach it. I need something to climb.");
			_valid_ans_list[16].dialog_s.Add("I had opened the ceiling board on the top of the door, there was a key, nothing else.");
			_valid_ans_list[17].dialog_s.Add("The door has been opened! I have escaped!");
			_valid_ans_list[17].dialog_s.Add("I am far away from door, I have to move to the door first so I can test the key.");
			_valid_ans_list[18].dialog_s.Add("I move the table to the door.");
			_valid_ans_list[18].dialog_s.Add("I can't move the table to the door. The rod had been moved to the door, I have to move the rod away first.");
			_valid_ans_list[18].dialog_s.Add("I can't move the table to the door. The rod is relying on the table, I have to move the rod away first.");
			_valid_ans_list[18].dialog_s.Add("I can't move the table to the door. I am stepping on the table right now!");
			_valid_ans_list[19].dialog_s.Add("This is a wooden drawer, and it looks like it doesn't have a lock.");
			_valid_ans_list[20].dialog_s.Add("This is a very long rod. If I were to climb this rod, it could be unstable. I need something else to fix it.");
			_valid_ans_list[21].dialog_s.Add("I move the rod to the table, and stand it against the edge of the table.");
			_valid_ans_list[21].dialog_s.Add("I can't move the rod to the table. The rod is clamped between the table and the wall beside the window, I have to move the table away first.");
			_valid_ans_list[21].dialog_s.Add("I can't move the rod to the table. The rod is clamped between the table and the door, I have to move the table away first.");
			_valid_ans_list[22].dialog_s.Add("I can't move the table to my side. The table is supporting the rod, I need to move the rod away so that I can move the table.");
			_valid_ans_list[22].dialog_s.Add("I can't move the table to my side. I am stepping on the table now!");
			_valid_ans_list[22].dialog_s.Add("I can't move the table to my side. I am climbing the rod now!");
			_valid_ans_list[22].dialog_s.Add("I move the table to my side.");
			_valid_ans_list[23].dialog_s.Add("I can't move the rod to my side. I am climbing the rod!");
			_valid_ans_list[23].dialog_s.Add("I can't move the rod to my side. The rod is clamped between the table and the wall beside the window, I have to move the table away first.");
			_valid_ans_list[23].dialog_s.Add("I can't move the rod to my side. The rod is clamped between the table and the door, I have to move the table away first.");
			_valid_ans_list[23].dialog_s.Add("I move the rod to my side.");
			_valid_ans_list[24].dialog_s.Add("I am near the table the now!");
		}
    }
    /// <summary>
    /// Tests answers in a fixed order, and the first match wins. In each branch, blocking
    /// conditions are checked first and return a refusal line with no state change. Only the last
    /// path changes _movable_item_state and plays a sound. Answers that unlock cards return their
    /// first-time line until SetTextDisplayedToTrue is called for that id, and set has_new_card on
    /// that path.
    /// </summary>
    override public string GetDialogue(Ans a){

        if (_valid_ans_list[18].ans.Same(a))
            {
                if (_movable_item_state[2] == 2)//stepping on the rod
                {
                    return _valid_ans_list[7].dialog_s[4];
                }
                else if (_movable_item_state[2] == 1) //stepping on the table
                {
                    return _valid_ans_list[18].dialog_s[3];
                }
                else if (_movable_item_state[1]==0)
                {
                    return _valid_ans_list[18].dialog_s[1];
                }
                else if (_movable_item_state[1] == 2)
                {
                    return _valid_ans_list[18].dialog_s[2];
                }
                // Once the table is at the door, the rod cannot be moved there (id15) and the
                // speaker cannot reach the door (id1).
                _movable_item_state[0] = 0;
                SFX_list[1].Play();
                return _valid_ans_list[18].dialog_s[0];
            }
            else if (_valid_ans_list[7].ans.Same(a))
            {
                if (_movable_item_state[2] == 2)//stepping on the rod
                {
                    return _valid_ans_list[7].dialog_s[4];
                }
                else if (_movable_item_state[2] == 1) //stepping on the table
                {
                    return _valid_ans_list[7].dialog_s[3];
                }
                else if (_movable_item_state[1] == 1)
                {
                    return _valid_ans_list[7].dialog_s[2];
                }
                else if (_movable_item_state[1] == 2)
                {
                    return _valid_ans_list[7].dialog_s[1];
                }
                // Slot 0 = 1 is the condition id3 checks before the speaker can step up to the
                // window.
                _movable_item_state[0] = 1;
                SFX_list[1].Play();
                return _valid_ans_list[7].dialog_s[0];
            }
            else if (_valid_ans_list[14].ans.Same(a))
            {
                if (_movable_item_state[2] == 2)//stepping on the rod
                {
                    return _valid_ans_list[7].dialog_s[4];
                }
                else if (_movable_item_state[2] == 1) //stepping on the table
                {
                    return _valid_ans_list[14].dialog_s[3];
                }
                else if (_movable_item_state[1] == 2)//rod on the table
                {
                    return _valid_ans_list[14].dialog_s[1];
                }
                else if (_movable_item_state[1] == -1 || _movable_item_state[1] == 3)//rod not placed anywhere, or only beside the player
                {
                    return _valid_ans_list[14].dialog_s[2];
                }
                // Slot 0 = 2 is what id12 requires before the speaker can climb the rod.
                _movable_item_state[0] = 2;
                SFX_list[1].Play();
                return _valid_ans_list[14].dialog_s[0];
            }
            else  if (_valid_ans_list[15].ans.Same(a))
            {
                if (_movable_item_state[2] == 2)//stepping on the rod
                {
                    return _valid_ans_list[11].dialog_s[3];
                }
                else if (_movable_item_state[2] == 1) //stepping on the table
                {
                    return _valid_ans_list[11].dialog_s[4];
                }
                else if (_movable_item_state[0] == 0)
                {
                    return _valid_ans_list[15].dialog_s[1];
                }
                else if (_movable_item_state[0] == 2 && _movable_item_state[1] == 1)
                {
                    return _valid_ans_list[15].dialog_s[2];
                }
                // The rod now stands at the door. This is the only rod position where id16 can
                // open the board that holds the key.
                _movable_item_state[1] = 0;
                SFX_list[10].Play();
                return _valid_ans_list[15].dialog_s[0];
            }
            else if (_valid_ans_list[11].ans.Same(a))
            {
                if (_movable_item_state[2] == 2)//stepping on the rod
                {
                    return _valid_ans_list[11].dialog_s[3];
                }
                else if (_movable_item_state[2] == 1) //stepping on the table
                {
                    return _valid_ans_list[11].dialog_s[4];
                }
                else if (_movable_item_state[0] == 1)
                {
                    return _valid_ans_list[11].dialog_s[1];
                }
                else if (_movable_item_state[0] == 2 && _movable_item_state[1] == 0)
                {
                    return _valid_ans_list[11].dialog_s[2];
                }
                _movable_item_state[1] = 1;
                SFX_list[10].Play();
                return _valid_ans_list[11].dialog_s[0];
            }
            else if (_valid_ans_list[21].ans.Same(a))
            {
                if (_movable_item_state[2] == 2)//stepping on the rod
                {
                    return _valid_ans_list[11].dialog_s[3];
                }
                else if (_movable_item_state[2] == 1) //stepping on the table
                {
                    return _valid_ans_list[11].dialog_s[4];
                }
                else if (_movable_item_state[0] == 2)
                {
                    if (_movable_item_state[1] == 1)
                    {
                        return _valid_ans_list[21].dialog_s[1];
                    }
                    else
                    {
                        return _valid_ans_list[21].dialog_s[2];
                    }
                }
                else
                {
                    // This succeeds wherever the table is otherwise, including unmoved (-1).
                    // Afterwards, id12 makes the rod slide off and id3 makes the speaker fall.
                    _movable_item_state[1] = 2;
                    SFX_list[11].Play();
                    return _valid_ans_list[21].dialog_s[0];
                }
            }
			else if (_valid_ans_list[0].ans.Same(a)){
				return _valid_ans_list[0].dialog_s[0];
			}
            else if (_valid_ans_list[1].ans.Same(a))
            {
                if (_movable_item_state[0]==0){
                    return _valid_ans_list[1].dialog_s[2];
                }else if(_movable_item_state[1]==0){
                    return _valid_ans_list[1].dialog_s[3];
                }
                else if (_valid_ans_list[1].text_displayed)
                {
                    _movable_item_state[2] = 0;
                    return _valid_ans_list[1].dialog_s[1];
                }
                else
                {
                    _movable_item_state[2] = 0;
                    _valid_ans_list[1].has_new_card = true;
                    return _valid_ans_list[1].dialog_s[0];
                }
            }
            else if (_valid_ans_list[2].ans.Same(a))
            {
                // text_displayed is set only from outside through SetTextDisplayedToTrue, so the
                // first-time line repeats until then.
                if (_valid_ans_list[2].text_displayed)
                {
                    return _valid_ans_list[2].dialog_s[1];
                }
                else
                {
                    _valid_ans_list[2].has_new_card = true;
                    return _valid_ans_list[2].dialog_s[0];
                }
            }else
            if (_valid_ans_list[3].ans.Same(a))
            {
                if (_movable_item_state[0] == 1)
                {
                    if (_movable_item_state[1] == 2)
                    {
                        return _valid_ans_list[3].dialog_s[3];
                    }
                    else
                    {
                        _movable_item_state[2] = 1;
                        SFX_list[2].Play();
                        return _valid_ans_list[3].dialog_s[1];
                    }
                }
                else if (_movable_item_state[1] == 1)
                {
                    if (_movable_item_state[0] == 2)
                    {
                        return _valid_ans_list[3].dialog_s[4];
                    }
                    else
                    {
                        return _valid_ans_list[3].dialog_s[2];
                    }
                }
                else
                {
                    return _valid_ans_list[3].dialog_s[0];
                }
            }
            else if (_valid_ans_list[4].ans.Same(a))
            {
                return _valid_ans_list[4].dialog_s[0];
            }
            else if (_valid_ans_list[5].ans.Same(a))
            {
                // This sound plays on every match; there is no state to check.
                SFX_list[0].Play();
                return _valid_ans_list[5].dialog_s[0];
            }
            else if (_valid_ans_list[6].ans.Same(a))
            {
                // Opening the window needs slot 2 = 1, standing on the table at the window, which
                // only id3 sets.
                if (_movable_item_state[2] != 1) //not near the window
                {
                    return _valid_ans_list[6].dialog_s[0];
                }
                else if (_movable_item_state[2] == 1)
                {
                    if (_valid_ans_list[6].text_displayed)
                    {
                        return _valid_ans_list[6].dialog_s[2];
                    }
                    else
                    {
                        _valid_ans_list[6].has_new_card = true;
                        // The card sound plays only on the first-time path; repeats are silent.
                        SFX_list[12].Play();
                        return _valid_ans_list[6].dialog_s[1];
                    }
                }

            }
            else if (_valid_ans_list[8].ans.Same(a))
            {
                return _valid_ans_list[8].dialog_s[0];
            }
            else if (_valid_ans_list[9].ans.Same(a))
            {
                if (_valid_ans_list[9].text_displayed)
                {
                    return _valid_ans_list[9].dialog_s[1];
                }
                else
                {
                    _valid_ans_list[9].has_new_card = true;
                    return _valid_ans_list[9].dialog_s[0];
                }
            }
            else if (_valid_ans_list[10].ans.Same(a))
            {
                // Unlike the other unlocking answers, this sound plays on every match, before the
                // first-time or repeat line is chosen.
                SFX_list[3].Play();
                if (_valid_ans_list[10].text_displayed)
                {
                    return _valid_ans_list[10].dialog_s[1];
                }
                else
                {
                    _valid_ans_list[10].has_new_card = true;
                    return _valid_ans_list[10].dialog_s[0];
                }
            }else if (_valid_ans_list[12].ans.Same(a))
            {
                // Checked in order: an unplaced rod (-1) asks where to put it. Neither wedged nor
                // leaning on the table means it falls. Leaning on the table means it slides off.
                // Only a table beside the rod (slot 0 = 2) gets past all three.
                if (_movable_item_state[1] == -1) //rod not available
                {
                    return _valid_ans_list[12].dialog_s[2];
                }
                else if (_movable_item_state[0] != 2 && _movable_item_state[1] != 2)//rod not near the the table or the move away
                {
                    return _valid_ans_list[12].dialog_s[1];
                }
                else if (_movable_item_state[1] == 2) //rod on top of the table
                {
                    return _valid_ans_list[12].dialog_s[4];
                }
                else if (_movable_item_state[0]==2) //rod not on the floor and not on the table and table == 2
                {
                    // For example, {2, 0, -1} becomes {2, 0, 2}: the speaker is up the rod at the
                    // door, ready for id16.
                    _movable_item_state[2] = 2;
                    SFX_list[2].Play();

                    if (_valid_ans_list[12].text_displayed)
                    {
                        return _valid_ans_list[12].dialog_s[3];
                    }
                    else
                    {
                        _valid_ans_list[12].has_new_card = true;
                        return _valid_ans_list[12].dialog_s[0];
                    }
                }
            }
            else if (_valid_ans_list[13].ans.Same(a))
            {
                return _valid_ans_list[13].dialog_s[0];
            }
            else if (_valid_ans_list[16].ans.Same(a))
            {
                // The ceiling can only be reached from the rod (slot 2 = 2). At the window the
                // board will not open; at the door the key is found. Any other rod value while
                // climbing falls through to the empty string at the end.
                if (_movable_item_state[2] == 2)
                {
                    if (_movable_item_state[1] == 1)
                    {
                        return _valid_ans_list[16].dialog_s[0];
                    }
                    else if (_movable_item_state[1] == 0)
                    {
                        SFX_list[4].Play();
                        if (_valid_ans_list[16].text_displayed)
                        {
                            return _valid_ans_list[16].dialog_s[3];
                        }
                        else
                        {
                            _valid_ans_list[16].has_new_card = true;
                            return _valid_ans_list[16].dialog_s[1];
                        }
                    }
                }
                else
                {
                    return _valid_ans_list[16].dialog_s[2];
                }
            }
            else if(_valid_ans_list[17].ans.Same(a))
            {
                // The door opens only when slot 2 = 0. Every later move by the speaker (id3 sets
                // 1, id12 sets 2, id24 sets 3) leaves the door, so id1 must succeed again first.
                if (_movable_item_state[2] == 0)
                {
                    level_complete = true;
                    SFX_list[5].Play();
                    return _valid_ans_list[17].dialog_s[0];
                }
                else
                {
                    return _valid_ans_list[17].dialog_s[1];
                }
            }else if(_valid_ans_list[19].ans.Same(a))
            {
                return _valid_ans_list[19].dialog_s[0];

            }else if(_valid_ans_list[20].ans.Same(a))
            {
                return _valid_ans_list[20].dialog_s[0];
            }
            else if (_valid_ans_list[22].ans.Same(a))
            {
                // The rod-on-table check comes before the speaker checks, so if both apply, the
                // rod line is the one returned.
                if (_movable_item_state[1] == 2) //rod not on the floor
                {
                    return _valid_ans_list[22].dialog_s[0];
                }
                else if (_movable_item_state[2] == 1)//the player is on top of the table
                {
                    return _valid_ans_list[22].dialog_s[1];
                }
                else if (_movable_item_state[2] == 2)//the player is on the rod
                {
                    return _valid_ans_list[22].dialog_s[2];
                }
                else
                {
                    // The table goes beside the speaker. This clears any earlier door or window
                    // position, which unblocks id15 and id11.
                    _movable_item_state[0] = 3;
                    SFX_list[1].Play();
                    return _valid_ans_list[22].dialog_s[3];
                }
            }
            else if (_valid_ans_list[23].ans.Same(a))
            {
                // The rod cannot be fetched while the speaker is on it, or while the table wedges
                // it at the window (slot 1 = 1) or at the door (0).
                if (_movable_item_state[2] == 2)//the player is on the rod
                {
                    return _valid_ans_list[23].dialog_s[0];
                }
                else if (_movable_item_state[1] == 1 && _movable_item_state[0] == 2) //if the table is in the same place
                {
                    return _valid_ans_list[23].dialog_s[1];
                }
                else if (_movable_item_state[1] == 0 && _movable_item_state[0] == 2)
                {
                    return _valid_ans_list[23].dialog_s[2];
                }
                else
                {
                    // Slot 1 = 3 counts as unplaced for id14, so the table cannot then be moved to
                    // the rod.
                    _movable_item_state[1] = 3;
                    SFX_list[10].Play();
                    return _valid_ans_list[23].dialog_s[3];
                }
            }
            else if (_valid_ans_list[24].ans.Same(a))
            {
                // Always succeeds, with no sound, and moves the speaker off the door. An id17 that
                // follows will ask the speaker to walk back first.
                _movable_item_state[2] = 3;
                return _valid_ans_list[24].dialog_s[0];
            }
            // Reached when no entry matches, or by the id16 case noted above.
            return string.Empty;
    }

    /// <summary>
    /// Scans entries by index and returns the first whose key matches. GetDialogue updates flags
    /// inside the array, so call this after GetDialogue to see has_new_card. On no match, a new
    /// Valid_ans is returned with only isValid set (to false).
    /// </summary>
    override public Valid_ans GetValidAns(Ans a)
    {
        for(int i = 0; i < _valid_ans_list.Length; i++)
        {
            if (_valid_ans_list[i].ans.Same(a))
            {
                return _valid_ans_list[i];
            }
        }
        Valid_ans invalid_ans = new Valid_ans();//return invalid_ans
        invalid_ans.isValid = false;
        return invalid_ans;
    }

    /// <summary>
    /// The index is used directly, so values outside 0 to 24 throw IndexOutOfRangeException. After
    /// this call, ids 1, 2, 6, 9, 10, 12 and 16 return their repeat lines and stop setting
    /// has_new_card.
    /// </summary>
    override public void SetTextDisplayedToTrue(int i)
    {
        _valid_ans_list[i].text_displayed = true;
    }
}
