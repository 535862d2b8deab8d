/*
 * Builds the shared state the cards depend on. It creates the static layout lists that card edits
 * and gives card's static fields the slot transforms and sounds. It then numbers the cards under
 * item_holder and applies the font for the chosen language. Cards read this state in their own
 * Start, so this Start must run first.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class Initialized_Game : MonoBehaviour
{
    public RectTransform card_slot1;
    public RectTransform card_slot2;
    public RectTransform card_slot3;
    public AudioSource pick_up, put_back;
    public Font ch_font, eng_font;
    public Text[] all_text;
    
    public Transform item_holder;
    /// <summary>
    /// Collection layout in order: widths and ids of listed cards, the unused tail of each full
    /// row, and the card whose wrap made that tail.
    /// </summary>
    public static List<float> collected_card_width;
    public static List<float> empty_chunk;
    public static List<int> empty_chunk_right_id;
    public static List<int> collected_card_id;
    /// <summary>
    /// Indexed by card_id, which Start sets to the child index, so at most 13 children fit.
    /// </summary>
    public static card[] card_list = new card[13];
    

    // Start is called before the first frame update
    void Start()
    {
        collected_card_width = new List<float>();
        empty_chunk = new List<float>();
        collected_card_id = new List<int>();
        empty_chunk_right_id = new List<int>();

        card.card_slot1 = this.card_slot1;
        card.card_slot2 = this.card_slot2;
        card.card_slot3 = this.card_slot3;
        card.pick_up = this.pick_up;
        card.put_back = this.put_back;
        // -1 marks an empty slot.
        card.slot_inserted = new int[] {-1, -1, -1};
        card.isInitiated = false;


        for (int i = 0; i < item_holder.childCount; i++) {
            item_holder.GetChild(i).GetComponent<card>().card_id = i;
            card_list[i] = item_holder.GetChild(i).GetComponent<card>();
        }

        if (menu.isChinese) {
            for (int i = 0; i < all_text.Length; i++) {
                all_text[i].font = ch_font;
            }
        }
        else {
            for (int i = 0; i < all_text.Length; i++) {
                all_text[i].font = eng_font;
            }
        }

    }

}
