/*
 * Types the opening story one character at a time with a typewriter sound, pausing half a second
 * after each segment whose length comes from halt. It then shows the initial cards and fades in
 * the collection picture. Space or a background tap first completes the story, then swaps in the
 * tutorial hint. Once insert.played is set, the hint is typed with the keyboard sound instead.
 */
using UnityEngine;
using UnityEngine.UI;

public class begin_text_display : MonoBehaviour
{
    private float counter;
    private float counter_max;
    private float fading_counter;
    private float halt_counter;
    /// <summary>
    /// counter climbs to 1 at this many units per second, so about 15 Chinese or 30 English
    /// characters per second, slowed by the frame spent appending each one.
    /// </summary>
    private float counter_max_ch = 15f;
    private float counter_max_eng = 30f;
    /// <summary>
    /// halt_counter rises at 2 per second, so each pause lasts about half a second.
    /// </summary>
    private float halt_counter_max = 2f;
    public static bool text_finished;
    public GameObject[] initial_cards;
    string s;
    string s_eng;
    string s_ch;
    int i;
    int j;
    int[] halt = new int[5]; //停頓之後再顯示的位置，第 i 個顯示停頓後，會到停頓的下一個 letter 才停住
    /// <summary>
    /// Segment lengths: sub starts at halt[0] and grows by the next entry after each pause, so with
    /// halt_eng typing stops after 12, then 46 characters.
    /// </summary>
    int[] halt_ch = {5, 10,
                    7, 
                    
                    9, 
                    8};
    int[] halt_eng = {12, 34,
                    10, 16,
                    25};
    bool isHalting;
    int sub;
    public Image collection_pic;
    private bool isHintingSoundPlaying;
    public static bool isTutPlayed;
    private bool isAllDone;
    string tut_s;
    string tut_s_ch = "（拖曳文字卡片至框格內以輸入句子指令。）（輕點空白處可跳過訊息動畫）";
    string tut_s_eng = "(Drag the cards to item slots to insert a sentence.)(Touch empty area to skip the text animation.)";
    public AudioSource type_writer, keyboard;
    private Vector3 touchPos;
    void Start()
    {
        isAllDone = false;
        counter = 0f;
        fading_counter = 0f;
        halt_counter = 0f;
        text_finished = false;
        i = 0;
        j = 0;
        isHalting = false;
        sub = 0;
        isHintingSoundPlaying = false;
        isTutPlayed = false;
        collection_pic.color = new Color(collection_pic.color.r, collection_pic.color.g, collection_pic.color.b, 0); //set collection_pic initial opacity to 0

        s_eng = "\"I\" woke up and found myself being \"moved to\" a \"room\", I saw a \"door\", I have to find a way out.";
        s_ch = "「我」醒來發現自己被「移動到」一間「密室」，我看到一扇「門」，我要想辦法逃出。";

        if (menu.isChinese) {
            s = s_ch;
            tut_s = tut_s_ch;
            halt = halt_ch;
            counter_max = counter_max_ch;
        } else {
            s = s_eng;
            tut_s = tut_s_eng;
            halt = halt_eng;
            counter_max = counter_max_eng;
        }

        this.GetComponent<Text>().text = string.Empty;
        sub = halt[0];

        type_writer.Play();


    }

    void Update()
    {
        // Returns only once the collection picture has also faded in fully.
        if (isAllDone && fading_counter >= 1f)
            return;
        // Skipping works in two steps, each clearing skip_tapped so one tap does one step: first
        // complete the story and reveal the cards, later show the tutorial hint.
        if (Input.GetKeyDown(KeyCode.Space) || background_skip.skip_tapped)
        {
            if (!text_finished) {
                this.GetComponent<Text>().text = s;
                text_finished = true;
                for (int num = 0; num < initial_cards.Length; ++num) {
                    initial_cards[num].SetActive(true);
                }
                type_writer.Stop();
                if (background_skip.skip_tapped)
                    background_skip.skip_tapped = false;
            } else if (!isTutPlayed) {
                this.GetComponent<Text>().text = tut_s;
                isTutPlayed = true;
                if (background_skip.skip_tapped)
                    background_skip.skip_tapped = false;
            }
        }

        // Runs once after the hint is marked shown, silencing the keyboard and letting Update stop
        // after the fade.
        if (isTutPlayed && !isAllDone) {
            keyboard.Stop();
            isAllDone = true;
        }

        if (!text_finished) {
            // A character is added on the frame after counter reaches exactly 1, which MoveTowards
            // clamping guarantees, and only while i is below sub.
            if (counter == 1 && i < sub) {
                this.GetComponent<Text>().text += s[i];
                i++;
                counter = 0f;
            } else if (!isHalting) {
                // Lerp(0, 1, x) returns x, so counter simply rises by counter_max * deltaTime per
                // frame.
                counter = Mathf.Lerp(0f, 1f, Mathf.MoveTowards(counter, 1f, counter_max * Time.deltaTime));
            }

            if (this.GetComponent<Text>().text.Length == s.Length) {
                text_finished = true;
                for (int num = 0; num < initial_cards.Length; ++num) {
                    initial_cards[num].SetActive(true);
                }
                type_writer.Stop();
            } else if (this.GetComponent<Text>().text.Length == sub) {
                if (!isHalting) {
                    type_writer.Pause();
                    isHalting = true;
                }

                if (halt_counter == 1) {
                    j++;
                    halt_counter = 0;
                    sub += halt[j];
                    type_writer.Play();
                    isHalting = false;
                }
                else
                    halt_counter = Mathf.Lerp(0f, 1f, Mathf.MoveTowards(halt_counter, 1f, Time.deltaTime * halt_counter_max));
            }
        }

        // Picture alpha rises at 2 per second, fully visible half a second after the story ends.
        if (text_finished && fading_counter < 1f)
        {
            fading_counter = Mathf.Lerp(0f, 1f, Mathf.MoveTowards(fading_counter, 1f, Time.deltaTime * 2));
            collection_pic.color = new Color(collection_pic.color.r, collection_pic.color.g, 
                collection_pic.color.b, fading_counter);
        }


        // On the first pass i is reset and the text cleared; then one tut_s character is appended
        // each time counter reaches 1.
        if (insert.played && !isTutPlayed) {
            if (!insert.isDialogPlayed) {
                isTutPlayed = true;
                keyboard.Stop();
            }
            if (!isHintingSoundPlaying) {
                keyboard.Play();
                i = 0;
                isHintingSoundPlaying = true;

                this.GetComponent<Text>().text = string.Empty;
            }

            if (counter == 1) {
                this.GetComponent<Text>().text += tut_s[i];
                counter = 0f;
                i++;
                // The top-of-Update check on the next frame then stops the keyboard and sets
                // isAllDone.
                if (i == tut_s.Length) {
                    isTutPlayed = true;
                    keyboard.Play();
                }
            }
            else {
                counter = Mathf.Lerp(0f, 1f, Mathf.MoveTowards(counter, 1f, counter_max * Time.deltaTime));
            }
        }
    }
}
