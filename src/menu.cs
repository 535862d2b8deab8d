/*
 * Drives the main menu: it loads or creates a saved progress file to decide whether the second
 * level is unlocked, switches all menu and level-card text between Chinese and English, and shows
 * a level description card when a level button is clicked. Each level button stores its card in
 * level_des and resets the fade counters. Update then runs a timed sequence on that card: a pause
 * of about 0.59 s, a one-second fade in, a hold of about ten seconds, a one-second fade out, and
 * then deactivation.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

using System.IO;

	public class menu : MonoBehaviour
{
    /// <summary>
    /// Menu labels for each language, indexed by child position under txt_holder; they are filled
    /// in Start and applied by the language buttons.
    /// </summary>
    string[] all_text_ch;
    string[] all_text_eng;

    public Transform txt_holder;
    public Font font_eng;
    public Font font_ch;
    /// <summary>
    /// Card currently being animated. It is null until a level button is clicked, which is why
    /// Start leaves fading_in_halt_Counter at 1, so Update never reaches this field first.
    /// </summary>
    Transform level_des;
    public Transform level1_des;
    public Transform level2_des;

    string level1_title_ch="甦醒";
    private string level1_des_ch="主角在一間未知的密室內醒來，腦海裡只剩零星的字彙。請幫助主角找回失去的文字記憶。";
	string enter_level_ch="進入遊戲";

	string level1_title_eng="Awaken";
    private string level1_des_eng="The protagonist woke up and found himself in a room, and he could only remember a handful of words. Please help him find the words that had been deliberately deprived.";
	private string enter_level_eng="Start Game";

    string level2_title_ch="逃離之後";
    private string level2_des_ch="主角已經順利逃出密室；但恐怕這只是一個開始。";
	string to_be_continued_ch="（待續）";

    string level2_title_eng="After the Escape";
    private string level2_des_eng="The protagonist has just escaped the room; but it seems like it is just a begining.";
	private string to_be_continued_eng="(to be continued)";

	/// <summary>
	/// Each phase value runs from 0 to 1 and ends when it equals 1 exactly, which works because
	/// MoveTowards returns the target once it is within one step of it.
	/// </summary>
	float fading_in_counter;
	float fading_out_halt_Counter;
	float fading_in_halt_Counter;
	/// <summary>
	/// The hold before fading out advances at 0.1 per second, so it lasts about ten seconds.
	/// </summary>
	const float halting_delta=.1f;
	float fading_out_Counter;

	bool start_fading_out;
	bool start_fading_in;

	/// <summary>
	/// Static, so it is shared by every menu instance and stays set after SceneManager.LoadScene.
	/// </summary>
	public static bool isChinese;

    public AudioSource camera_sound;
    public AudioSource locked_sound;

    public GameObject level2_lock;

    /// <summary>
    /// Saved progress level; a value of 0 keeps the second level locked.
    /// </summary>
    int current_level;

    void Start()
    {
        // Creates a save with level 0 on first launch, so the read below always finds a file.
        string path = Path.Combine(Application.persistentDataPath, "data.json");
        if (!File.Exists(path))
        {
            GameProgress data = new GameProgress();
            data.level = 0;
            string json = JsonUtility.ToJson(data);
            File.WriteAllText(path, json);
        }
        string json2 = File.ReadAllText(path);
        GameProgress data2 = JsonUtility.FromJson<GameProgress>(json2);
        current_level = data2.level;
        // Only a saved level of exactly 1 hides the lock overlay, while btn_level2_description
        // refuses only level 0.
        if(current_level==1)
        {
            level2_lock.SetActive(false);
        }

		isChinese=true;

		start_fading_out=false;
		start_fading_in=false;
		fading_out_Counter=0;
		fading_out_halt_Counter=0;
		// Starting at 1 skips the pause, and with fading_in_counter also set to 1 below, Update
		// does nothing until a level button resets them.
		fading_in_halt_Counter=1;

		Setlevel_des_alpha_to_zero(level1_des);
		Setlevel_des_alpha_to_zero(level2_des);

		//initialize text used according to the team's decision on which set of text to use
		level1_des.GetChild(0).GetComponent<Text>().text=level1_title_ch;
		level1_des.GetChild(1).GetComponent<Text>().text=level1_des_ch;
		level1_des.GetChild(2).GetComponent<Text>().text=enter_level_ch;
		level2_des.GetChild(0).GetComponent<Text>().text=level2_title_ch;
		level2_des.GetChild(1).GetComponent<Text>().text=level2_des_ch;
		level2_des.GetChild(2).GetComponent<Text>().text=to_be_continued_ch;

		//initialize Level card as invisible
		level1_des.gameObject.SetActive(false);
		level2_des.gameObject.SetActive(false);

		//initialize the start fade in
		fading_in_counter=1f;

		// Both arrays take their length from txt_holder, but four entries are written, so the
		// holder must have at least four children.
		all_text_ch=new string[txt_holder.childCount];
		all_text_ch[0]="文字獄";
		all_text_ch[1]="第壹獄";
		all_text_ch[2]="第貳獄\n（待續）";
		all_text_ch[3]="出獄";

		all_text_eng=new string[txt_holder.childCount];
		all_text_eng[0]="Prison of Word";
		all_text_eng[1]="1st Prison";
		all_text_eng[2]="2nd Prison\n(To Be Continued)";
		all_text_eng[3]="Quit Game";
    		}
    
    
    void Update()
    {
		//halt for moment before start fading in
		if(fading_in_halt_Counter!=1){

			// Lerp(0,1,t) returns t for t in [0,1], so this steps toward 1 at 1.7 per second;
			// 1/1.7 gives a pause of about 0.59 s.
			fading_in_halt_Counter= Mathf.Lerp(0, 1, Mathf.MoveTowards(fading_in_halt_Counter, 1, Time.deltaTime*1.7f));

			if(fading_in_halt_Counter==1){

				start_fading_in=true;
			}
		}

		//fade in level cards
		if((start_fading_in)&&(fading_in_counter!=1)){

			// Rises at 1 per second, so the fade in takes about one second.
			fading_in_counter= Mathf.Lerp(0, 1, Mathf.MoveTowards(fading_in_counter,1, Time.deltaTime));


			// Keeps the panel image's RGB and scales its alpha up to 0.62352941 rather than 1,
			// while the three texts go to opaque white.
			level_des.GetComponent<Image>().color=new Color(level_des.GetComponent<Image>().color.r, level_des.GetComponent<Image>().color.g ,level_des.GetComponent<Image>().color.b,.62352941f*fading_in_counter);
			level_des.GetChild(0).GetComponent<Text>().color=new Color(1,1,1,fading_in_counter);
			level_des.GetChild(1).GetComponent<Text>().color=new Color(1,1,1,fading_in_counter);
			level_des.GetChild(2).GetComponent<Text>().color=new Color(1,1,1,fading_in_counter);
			if(fading_in_counter==1){

				// Hands over to the hold phase; clearing start_fading_in stops this branch from
				// running again.
				start_fading_out=true;
				start_fading_in=false;
			}
		}
		//halt for moment before start fading out
		if(start_fading_out){

			fading_out_halt_Counter= Mathf.Lerp(0, 1, Mathf.MoveTowards(fading_out_halt_Counter,1, Time.deltaTime*halting_delta));

			if(fading_out_halt_Counter==1){

				//fade out level cards
				fading_out_Counter= Mathf.Lerp(0, 1, Mathf.MoveTowards(fading_out_Counter,1, Time.deltaTime));


				level_des.GetComponent<Image>().color=new Color(level_des.GetComponent<Image>().color.r, level_des.GetComponent<Image>().color.g ,level_des.GetComponent<Image>().color.b,.62352941f*(1-fading_out_Counter));
				level_des.GetChild(0).GetComponent<Text>().color=new Color(1,1,1,1-fading_out_Counter);
				level_des.GetChild(1).GetComponent<Text>().color=new Color(1,1,1,1-fading_out_Counter);
				level_des.GetChild(2).GetComponent<Text>().color=new Color(1,1,1,1-fading_out_Counter);
				// Resets the fade-out state. The fade-in values stay at 1, so nothing restarts
				// until a button resets them.
				if(fading_out_Counter==1){

					fading_out_Counter=0;
					fading_out_halt_Counter=0;
					start_fading_out=false;

					level_des.gameObject.SetActive(false);
				}
			}
		}
    }

    //when picking level1_button
    public void btn_level1_description(){

		// Both cards start from alpha 0, so the shown one fades in from nothing and the hidden one
		// is transparent if it is shown later.
		Setlevel_des_alpha_to_zero(level1_des);
		level1_des.gameObject.SetActive(true);

		Setlevel_des_alpha_to_zero(level2_des);
		level2_des.gameObject.SetActive(false);

        camera_sound.Play();
        // Update animates whichever card is stored here.
        level_des=level1_des;

		//reset every counter and halt counter and update boolean
		fading_in_counter=0;
		fading_out_Counter=0;
		fading_in_halt_Counter=0;
		fading_out_halt_Counter=0;

		start_fading_out=false;
    }

    //when picking level2_button
    public void btn_level2_description()
    {
          // At saved level 0 the click only plays the locked sound; the cards and counters are
          // left untouched.
          if(current_level==0)
          {
              locked_sound.Play();
              return;
          }

        Setlevel_des_alpha_to_zero(level2_des);
        level2_des.gameObject.SetActive(true);

        Setlevel_des_alpha_to_zero(level1_des);
        level1_des.gameObject.SetActive(false);

		camera_sound.Play();
        level_des=level2_des;

		//reset every counter and halt counter and update boolean
		fading_in_counter=0;
		fading_out_Counter=0;
		fading_in_halt_Counter=0;
		fading_out_halt_Counter=0;

		start_fading_out=false;
    }

	/// <summary>
	/// Makes the card's panel and its first three text children fully transparent while keeping the
	/// panel's RGB. The card needs an Image, and children 0 to 2 each need a Text.
	/// </summary>
	void Setlevel_des_alpha_to_zero(Transform des){

		des.GetComponent<Image>().color=new Color(des.GetComponent<Image>().color.r, des.GetComponent<Image>().color.g ,des.GetComponent<Image>().color.b,0);
		des.GetChild(0).GetComponent<Text>().color=new Color(1,1,1,0);
		des.GetChild(1).GetComponent<Text>().color=new Color(1,1,1,0);
		des.GetChild(2).GetComponent<Text>().color=new Color(1,1,1,0);

	}


    // when clicking level1_end button
    public void btn_level1_Start()
    {
        // Loads the scene at build index 1.
        SceneManager.LoadScene(1); 
    }

    // when clicking on quit button
    public void btn_Quit()
    {
        // Application.Quit has no effect in the editor.
        Application.Quit();
    }
    //when clicking on English button
    public void btn_English(){
		//initialize text used according to the team's decision on which set of text to use
		//EnglishText
		for(int i=0;i<txt_holder.childCount;i++){
			txt_holder.GetChild(i).GetComponent<Text>().font=font_eng;
			txt_holder.GetChild(i).GetComponent<Text>().text=all_text_eng[i];
		}
		level1_des.GetChild(0).GetComponent<Text>().text=level1_title_eng;
		level1_des.GetChild(1).GetComponent<Text>().text=level1_des_eng;
		level1_des.GetChild(2).GetComponent<Text>().text=enter_level_eng;
		level2_des.GetChild(0).GetComponent<Text>().text=level2_title_eng;
		level2_des.GetChild(1).GetComponent<Text>().text=level2_des_eng;
		level2_des.GetChild(2).GetComponent<Text>().text=to_be_continued_eng;

		//title text
		level1_des.GetChild(0).GetComponent<Text>().fontSize=50;
		level1_des.GetChild(1).GetComponent<Text>().fontSize=25;
		level1_des.GetChild(2).GetComponent<Text>().fontSize=25;
		level2_des.GetChild(0).GetComponent<Text>().fontSize=50;
		level2_des.GetChild(1).GetComponent<Text>().fontSize=25;
		level2_des.GetChild(2).GetComponent<Text>().fontSize=25;

		isChinese=false;
	}
    //when clicking on Chinese button
    public void btn_Chinese(){
		for(int i=0;i<txt_holder.childCount;i++){
				txt_holder.GetChild(i).GetComponent<Text>().font=font_ch;
				txt_holder.GetChild(i).GetComponent<Text>().text=all_text_ch[i];
		}
		level1_des.GetChild(0).GetComponent<Text>().text=level1_title_ch;
		level1_des.GetChild(1).GetComponent<Text>().text=level1_des_ch;
		level1_des.GetChild(2).GetComponent<Text>().text=enter_level_ch;
		level2_des.GetChild(0).GetComponent<Text>().text=level2_title_ch;
		level2_des.GetChild(1).GetComponent<Text>().text=level2_des_ch;
		level2_des.GetChild(2).GetComponent<Text>().text=to_be_continued_ch;

		//title text
		level1_des.GetChild(0).GetComponent<Text>().fontSize=50;
		level1_des.GetChild(1).GetComponent<Text>().fontSize=32;
		level1_des.GetChild(2).GetComponent<Text>().fontSize=32;
		level2_des.GetChild(0).GetComponent<Text>().fontSize=50;
		level2_des.GetChild(1).GetComponent<Text>().fontSize=32;
		level2_des.GetChild(2).GetComponent<Text>().fontSize=32;

		isChinese=true;
	}
}
