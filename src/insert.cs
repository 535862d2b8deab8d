/*
 * Runs the insert panel of a card puzzle. Start localizes the labels from menu.isChinese, picks a
 * typing speed and hides the slots. Update fades the slots in once card.isInitiated is set, and
 * watches the three card.slot_inserted values. When all three are filled after a drag ends, it
 * asks level whether the triple is valid and, for a new valid triple, types that triple's dialogue
 * one character at a time through TextPlayer. Finishing or skipping the dialogue reveals any new
 * cards once. If the level is complete, it writes progress to data.json and sets GameCompleted,
 * which halts Update.
 */
using UnityEngine;
using UnityEngine.UI;
using System.IO;

public class insert : MonoBehaviour
{
    /// <summary>
    /// Set true once the fade-in reaches full opacity, so the fade stops running.
    /// </summary>
    public static bool played = false;
    public Image[] slots;
    private float counter = 0;
    /// <summary>
    /// The counter grows by counter_max * deltaTime each frame until it reaches 1, so a larger
    /// value types faster: 30 (English) is twice the speed of 15 (Chinese).
    /// </summary>
    private float counter_max;
    private float fading_counter = 0;

    const int counter_max_ch = 15;
    const int counter_max_eng = 30;


    /// <summary>
    /// Index in target_s of the next character to append; it is reset to 0 whenever a new dialogue
    /// starts.
    /// </summary>
    int i = 0;
    public Text dialog;
    /// <summary>
    /// While false, Update calls TextPlayer every frame; Start sets it true so nothing types before
    /// the first valid drop.
    /// </summary>
    public static bool isDialogPlayed = false;
    Ans current_ans;
    Valid_ans current_valid_ans;

    // GameCompleted
    public Text congratulation;


    public Text BGM_volume;
    public Text main_menu;
    public Text quit_game;
    public Text SFX_volume;
    string BGM_volume_ch = "背景音樂音量";
    string BGM_volume_eng = "music volume";
    string main_menu_ch = "回主畫面";
    string main_menu_eng = "main menu";
    string quit_game_ch = "離開遊戲";
    string quit_game_eng = "quit game";
    string SFX_volume_ch = "音效音量";
    string SFX_volume_eng = "sound effect volume";

    string insert_s_ch = "輸入：";
    string insert_s_eng = "Insert:";

    Ans previous_ans;

    public static bool GameCompleted = false;


    public AudioSource type_writer_sound;
    public Text plus1;
    public Text plus2;

    public ILevel level;

    /// <summary>
    /// Sentinel whose -1 values match the empty-slot marker in card.slot_inserted, so the first
    /// real drop always differs from previous_ans.
    /// </summary>
    Ans null_ans = new(-1, -1, -1);


    private void Start()
    {
        current_ans = null_ans;
        current_valid_ans = default(Valid_ans);
        current_valid_ans.ans = null_ans;
        previous_ans = null_ans;
        
        fading_counter = 0;

        if (menu.isChinese)
        {
            congratulation.text = level.congraz_ch;
            BGM_volume.text = BGM_volume_ch;
            main_menu.text = main_menu_ch;
            quit_game.text = quit_game_ch;
            SFX_volume.text = SFX_volume_ch;

            GetComponent<Text>().text = insert_s_ch;


            dialog.fontSize = 40;
            counter_max = counter_max_ch;
        }
        else
        {
            congratulation.text = level.congraz_eng;
            BGM_volume.text = BGM_volume_eng;
            main_menu.text = main_menu_eng;
            quit_game.text = quit_game_eng;
            SFX_volume.text = SFX_volume_eng;

            GetComponent<Text>().text = insert_s_eng;

            dialog.fontSize = 32;
            counter_max = counter_max_eng;
        }
        // Static fields outlive a scene reload, so these flags are reset on every Start.
        GameCompleted = false;


        played = false;
        i = 0;
        counter = 0;
        isDialogPlayed = true;


        // disactive everything display area
        GetComponent<Text>().color = plus1.color = plus2.color = new Color(1, 1, 1, 0);
        foreach(var i in slots)
        {
            i.color = new Color(1, 1, 1, 0);
        }
    }

    private void Update()
    {
        // After completion, no further drops or typing are processed.
        if (GameCompleted) return;
        if (level.level_complete && !congratulation.gameObject.activeSelf) 
        {
            congratulation.gameObject.SetActive(true);
        }

        if (card.isInitiated && played == false)
        {
            // Lerp(0,1,x) just returns x clamped, so alpha rises by deltaTime per frame, about one
            // second in total. MoveTowards lands exactly on 1, so the == 1 check below is reached.
            fading_counter = Mathf.Lerp(0, 1, Mathf.MoveTowards(fading_counter, 1, Time.deltaTime));
            GetComponent<Text>().color = plus1.color = plus2.color = new Color(1, 1, 1, fading_counter);
            foreach (var i in slots)
            {
                i.color = new Color(1, 1, 1, fading_counter);
            }

            if (fading_counter == 1)
            {
                played = true;
            }
        }
        if (!isDialogPlayed)
        {
            TextPlayer(target_s);
        }

        // The -1 value marks an empty slot. Clearing endDragUpdated means each finished drag is
        // handled once.
        if (card.slot_inserted[0] != -1 &&
            card.slot_inserted[1] != -1 &&
            card.slot_inserted[2] != -1 &&
            card.endDragUpdated)
        {
            card.endDragUpdated = false;
            Ans dropped_ans = new(card.slot_inserted[0], card.slot_inserted[1], card.slot_inserted[2]);
            current_valid_ans = level.GetValidAns(dropped_ans);
            // An invalid triple returns before previous_ans and current_ans change, so dialogue
            // already shown, or still typing, is left as it is.
            if (!current_valid_ans.isValid) return;
            // Dropping the same triple again, e.g. (1,2,3) twice, does not restart its dialogue.
            if (!previous_ans.Equals(dropped_ans))
            {
                previous_ans = current_ans = dropped_ans;
                isDialogPlayed = false;
                dialog.text = string.Empty;
                i = 0;
                type_writer_sound.Play();
                counter = 0;
                current_valid_ans = level.GetValidAns(current_ans);
                target_s = level.GetDialogue(current_ans);
            }
        }
    }

    


    string target_s;


    void TextPlayer(string s)
    {
        // Space or a background tap shows the whole line at once and runs the same completion
        // steps as natural finishing.
        if (Input.GetKeyDown(KeyCode.Space) || background_skip.skip_tapped)
        {
            dialog.text = s;
            isDialogPlayed = true;
            type_writer_sound.Stop();

            current_valid_ans = level.GetValidAns(current_ans);
            // SetTextDisplayedToTrue makes this reveal happen only the first time this answer's
            // dialogue completes.
            if (current_valid_ans.has_new_card && !current_valid_ans.text_displayed)
            {
                for (int i = 0; i < current_valid_ans.card.Count; i++)
                {
                    current_valid_ans.card[i].SetActive(true);
                }
                level.SetTextDisplayedToTrue(current_valid_ans.id);
            }

            

            if (level.level_complete)
            {
                GameProgress progress = new();
                progress.level = 1;
                string json = JsonUtility.ToJson(progress);
                // persistentDataPath keeps the file between game sessions.
                string dataPath = Path.Combine(Application.persistentDataPath, "data.json");
                File.WriteAllText(dataPath, json);

                GameCompleted = true;
            }
            // Clearing the tap flag makes one tap skip one dialogue; the key press needs no reset.
            if (background_skip.skip_tapped) 
                background_skip.skip_tapped = false;
            return;
        }

        // One character is emitted on the frame after the counter reaches exactly 1, and the
        // counter then restarts at 0.
        if (counter == 1)
        {
            counter = 0;
            // The end is detected one tick after the last character is appended; an empty string
            // finishes on the first tick.
            if (i >= s.Length)
            {
                isDialogPlayed = true;
                type_writer_sound.Stop();

                current_valid_ans = level.GetValidAns(current_ans);
                if (current_valid_ans.has_new_card && !current_valid_ans.text_displayed)
                {
                    for (int i = 0; i < current_valid_ans.card.Count; i++)
                    {
                        current_valid_ans.card[i].SetActive(true);
                    }
                    level.SetTextDisplayedToTrue(current_valid_ans.id);
                }

                if (level.level_complete)
                {
                    GameProgress progress = new();
                    progress.level = 1;
                    string json = JsonUtility.ToJson(progress);
                    string dataPath = Path.Combine(Application.persistentDataPath, "data.json");
                    File.WriteAllText(dataPath, json);

                    GameCompleted = true;
                }
                return;

            }
            dialog.text += s[i];
            i++;
        }
        else
        {
            counter = Mathf.Lerp(0, 1, Mathf.MoveTowards(counter, 1, counter_max * Time.deltaTime));
        }



    }
}
