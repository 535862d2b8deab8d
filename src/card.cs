/*
 * Word cards fade in at their start position, glide into a row-wrapped collection area, and can
 * then be dragged or tapped into three shared sentence slots. Noun cards use slots 0 and 2, other
 * cards slot 1. Slot occupancy and layout live in statics and in Initialized_Game's lists, so
 * Initialized_Game.Start must run before any card's Start. Inserting a card takes it out of the
 * layout and recomputes the cards after it; removing one recomputes its place, appending it if it
 * had been taken out.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.Audio;
using UnityEngine.Events;
using UnityEngine.UI;

public class card : MonoBehaviour, IBeginDragHandler, IDragHandler, IEndDragHandler, IPointerClickHandler
{
    /// <summary>
    /// Target local position in the collection area, set by CalculateEndPos and approached by
    /// DoTransition.
    /// </summary>
    private Vector3 end_pos;
    /// <summary>
    /// Local position where row 0 of the layout begins; x grows with card widths and each row sits
    /// 60 units lower.
    /// </summary>
    static Vector3 start_end_pos = new Vector3(-352f, -72f);
    public Vector3 start_Pos;
    public Vector3 start_Pos_eng;
    private float fading_counter;
    private float halt_counter;
    private bool isNoun;
    private bool isHalting;
    /// <summary>
    /// GameObject in each slot, same index as slot_inserted, null when empty.
    /// </summary>
    static GameObject[] inserted_card = new GameObject[3];
    
    /// <summary>
    /// False until the card reaches end_pos; drag and click handlers ignore input meanwhile, and
    /// UpdateCardPos resets it to send a card elsewhere.
    /// </summary>
    private bool played;
    Vector3 offset;
    /// <summary>
    /// Shared by all cards: any drag start sets it and the next OnPointerClick on any card clears
    /// it.
    /// </summary>
    static bool isDragged;
    /// <summary>
    /// Gap in layout units between neighbouring cards and at the start of each row.
    /// </summary>
    private const float tol = 10;

    public static RectTransform card_slot1, card_slot2, card_slot3;
    // pre-defined slot position
    static Vector3[] slots = new Vector3[3];

    /// <summary>
    /// Distance to end_pos when computed; DoTransition moves at twice this per second, so each
    /// glide takes about half a second.
    /// </summary>
    private float speed;
    private int row;

    /// <summary>
    /// card_id held by each slot, -1 when empty; Initialized_Game creates the array.
    /// </summary>
    public static int[] slot_inserted;
    [System.NonSerialized]
    public int card_id;
    /// <summary>
    /// Card whose drop or tap is being handled; slot bookkeeping compares slot_inserted against it.
    /// </summary>
    public static int current_dragging_id;

    /// <summary>
    /// Set true after each handled drop and most taps; this class only resets it in Start.
    /// </summary>
    public static bool endDragUpdated;
    public static bool isInitiated;
    private bool doOnce;
    
    public string txt_ch;
    public string txt_eng;

    private bool isInserted;
    public static AudioSource pick_up, put_back;

    // Start is called before the first frame update
    void Start()
    {   
        row = 0;

        // Last sibling draws above the earlier ones.
        this.transform.SetAsLastSibling();

        fading_counter = 0;
        halt_counter = 0;

        // A sprite named noun sends the card to slots 0 and 2; any other sprite to slot 1.
        if (this.GetComponent<Image>().sprite.name.Equals("noun"))
            isNoun = true;
        else
            isNoun = false;

        // These statics are reset by every card's Start, so the last card to start leaves the
        // final values.
        isDragged = false;
        isInserted = false;
        if (menu.isChinese) {
            this.transform.GetChild(0).GetComponent<Text>().text = txt_ch;
            this.transform.GetChild(0).GetComponent<Text>().fontSize = 40;
        } else {
            this.transform.GetChild(0).GetComponent<Text>().text = txt_eng;
            this.transform.GetChild(0).GetComponent<Text>().fontSize = 32;
        }
        

        //initialize slots
        slots[0] = card_slot1.localPosition;
        slots[1] = card_slot2.localPosition;
        slots[2] = card_slot3.localPosition;

        // start_Pos_eng can be written by FindCharPos.Start on the same object, which must run
        // before this for that value to count.
        if (menu.isChinese)
            this.GetComponent<RectTransform>().localPosition = new Vector3(start_Pos.x, start_Pos.y, 0);
        else
            this.GetComponent<RectTransform>().localPosition = new Vector3(start_Pos_eng.x, start_Pos_eng.y, 0);
        // Card starts transparent with its label hidden; Update shows the label on its first frame
        // and fades the image in.
        this.GetComponent<Image>().color = new Color(1, 1, 1, 0);

        this.transform.GetChild(0).gameObject.SetActive(false);
        // After fading in, the card waits half a second before gliding.
        isHalting = true;

        played = false;
        isInitiated = false;
        endDragUpdated = false;
        doOnce = false;

        CalculateEndPos();
    }

    public void OnBeginDrag(PointerEventData eventData)
    {
        // Cards still gliding ignore input.
        if (!played)
            return;

        pick_up.Play();

        // The offset keeps the grab point under the pointer during OnDrag.
        offset = this.GetComponent<RectTransform>().position - Input.mousePosition;
        current_dragging_id = card_id;
        this.transform.SetAsLastSibling();
        isDragged = true;
    }

    public void OnDrag(PointerEventData eventData)
    {
        if (!played)
            return;

        this.GetComponent<RectTransform>().position = Input.mousePosition + offset;
    }

    public void OnEndDrag(PointerEventData eventData)
    {
        if (!played)
            return;

        endDragUpdated = true;

        // Drop rules: near a matching slot the card takes it and evicts any other occupant to the
        // collection; elsewhere it returns to the collection and frees any slot it held.
        if (isNoun)
        {
            // check whether needs to delete card
            if (!CheckDistance(0, this.GetComponent<RectTransform>().localPosition) && !CheckDistance(2, this.GetComponent<RectTransform>().localPosition))
            {
                // delete Card
                RemoveCard(this);
                if (current_dragging_id == slot_inserted[0])
                {
                    slot_inserted[0] = -1;
                    inserted_card[0] = null;
                }
                else if (current_dragging_id == slot_inserted[2])
                {
                    slot_inserted[2] = -1;
                    inserted_card[2] = null;
                }

            }
            else if (CheckDistance(0, this.GetComponent<RectTransform>().localPosition))
            {
                // If the occupant is this same card it is just re-inserted.
                if (slot_inserted[0] != -1) {
                    if (current_dragging_id != slot_inserted[0])
                        RemoveCard(inserted_card[0].GetComponent<card>());
                }

                // insert card to left slot
                InsertCard(0);
                // A card moved from the right slot to the left must free the right one; the
                // right-slot branch does the reverse.
                if (current_dragging_id == slot_inserted[2])
                {
                    slot_inserted[2] = -1;
                    inserted_card[2] = null;
                }
            }
            else if (CheckDistance(2, this.GetComponent<RectTransform>().localPosition))
            {
                if (slot_inserted[2] != -1) {
                    if (current_dragging_id != slot_inserted[2])
                        RemoveCard(inserted_card[2].GetComponent<card>());
                }

                // insert card to right slot
                InsertCard(2);
                if (current_dragging_id == slot_inserted[0])
                {
                    slot_inserted[0] = -1;
                    inserted_card[0] = null;
                }
            }
        }
        else
        {
            // Non-noun cards can only occupy the middle slot.
            if (CheckDistance(1, this.GetComponent<RectTransform>().localPosition))
            {
                if (slot_inserted[1] != -1) {
                    if (current_dragging_id != slot_inserted[1])
                        RemoveCard(inserted_card[1].GetComponent<card>());
                }

                // insert card to middle
                InsertCard(1);
            }
            else // if isDragged but not on slot -> Delete card
            {
                RemoveCard(this);
                if (current_dragging_id == slot_inserted[1])
                {
                    slot_inserted[1] = -1;
                    inserted_card[1] = null;
                }

            }
        }
    }

    // Update is called once per frame
    void Update()
    {
        // The label appears on the first Update, one frame after Start hid it.
        if (!doOnce)
        {
            doOnce = true;
            this.transform.GetChild(0).gameObject.SetActive(true);
        }
        
        // Lerp(0, 1, x) returns x, so alpha rises by deltaTime and MoveTowards lands exactly on 1
        // after about a second.
        if(fading_counter != 1)
        {
            fading_counter = Mathf.Lerp(0f, 1f, Mathf.MoveTowards(fading_counter, 1, Time.deltaTime * 1));
            this.GetComponent<Image>().color = new Color(1, 1, 1, fading_counter);
        }
        else
        {
            if (isHalting)
            {
                // halt_counter rises at 1 per second to 0.5, so Update returns for half a second.
                halt_counter = Mathf.MoveTowards(halt_counter, 0.5f, Time.deltaTime * 1);
                if (halt_counter == 0.5f)
                    isHalting = false;
                else
                    return;
            }

            // Glides until DoTransition sets played, again after UpdateCardPos resets it.
            if (!played)
            {
                DoTransition();
                return;
            }
            if (!isInitiated)
            {
                isInitiated = true;
            }
            // Card 3 gets its English label swapped after its own transition, whichever card
            // finishes first.
            if (card_id == 3 && !menu.isChinese)
                this.transform.GetChild(0).GetComponent<Text>().text = "move to";
            
        }

    }

    /// <summary>
    /// Counts as over a slot when within one card_slot1 width and height of the slot position on
    /// each axis, so the hit area is twice the slot size; with width 200, 150 to the side hits, 250
    /// misses. All slots use card_slot1's size.
    /// </summary>
    bool CheckDistance(int slot_id, Vector3 c)
    {
        if (Mathf.Abs(slots[slot_id].x - c.x) < card_slot1.sizeDelta.x)
            if (Mathf.Abs(slots[slot_id].y - c.y) < card_slot1.sizeDelta.y)
                return true;
        return false;
    }

    public void OnPointerClick(PointerEventData eventData)
    {
        if (!played)
            return;

        // if dragging then return directly
        if (isDragged)
        {
            // Clearing here lets the next plain tap on any card work.
            isDragged = false;
            return;
        }

        if (isNoun)
        {
            // A tapped inserted noun leaves slot 0 only if slot 0 holds its id; otherwise slot 2
            // is cleared.
            if (isInserted)
            {
                RemoveCard(this);
                pick_up.Play();
                if (slot_inserted[0] == card_id)
                {
                    slot_inserted[0] = -1;
                    inserted_card[0] = null;
                }
                else
                {
                    slot_inserted[2] = -1;
                    inserted_card[2] = null;
                }

            }
            else
            {
                current_dragging_id = card_id;
                // With both noun slots full the tap does nothing and endDragUpdated is not raised;
                // otherwise the left slot fills first.
                if (slot_inserted[0] != -1 && slot_inserted[2] != -1)
                    return;
                if (slot_inserted[0] == -1)
                {
                    InsertCard(0);
                    
                    
                }

                else
                {
                    InsertCard(2);
                }


            }
        }
        else
        {
            // insert card to middle
            if (isInserted)
            {
                RemoveCard(this);
                pick_up.Play();
                slot_inserted[1] = -1;
                inserted_card[1] = null;
            }
            else
            {
                current_dragging_id = card_id;
                // If another card holds the middle slot nothing changes, but endDragUpdated is
                // still raised.
                if (slot_inserted[1] == -1)
                    InsertCard(1);
            }
        }
        
        endDragUpdated = true;
    }

    /// <summary>
    /// Snaps the card to the slot, records it in both slot arrays and removes it from the layout;
    /// evicting an earlier occupant is left to callers.
    /// </summary>
    private void InsertCard(int slot_id)
    {
        this.GetComponent<RectTransform>().localPosition = slots[slot_id];

        put_back.Play();
        slot_inserted[slot_id] = card_id;
        inserted_card[slot_id] = this.gameObject;
        isInserted = true;
        UpdateCardPos();
    }

    /// <summary>
    /// Recomputes c's place in the collection and jumps there without a glide.
    /// </summary>
    void RemoveCard(card c)
    {
        c.CalculateEndPos();
        c.GetComponent<RectTransform>().localPosition = c.end_pos;
        c.isInserted = false;
    }

    /// <summary>
    /// Rows are 700 wide: w sums tol, then width plus tol for each listed card ahead of this one,
    /// then the unused tail of each full row passed, so w % 700 is this card's x offset within its
    /// row.
    /// </summary>
    private void CalculateEndPos() {

        float w = tol;
        bool isFound = false;

        // record all the collected card width and id, if not exist, record the empty chunk and id
        for (int i = 0; i < Initialized_Game.collected_card_id.Count; i++) {
            if (Initialized_Game.collected_card_id[i] == this.card_id) {
                isFound = true;
                break;
            }
            w += Initialized_Game.collected_card_width[i] + tol;

        }

        // The bound is re-read as w grows, so a row newly crossed by an added chunk is counted
        // too; missing row entries start at zero with this card as right id.
        for (int i = 0; i < Mathf.FloorToInt(w/700); i++) {
            if (Initialized_Game.empty_chunk.Count <= i) 
            {
                Initialized_Game.empty_chunk.Add(0);
                Initialized_Game.empty_chunk_right_id.Add(card_id);
            }
            w += Initialized_Game.empty_chunk[i] + tol;
        }

        // Example: a first card 200 wide gives w = 10 and space = 10; 10 + 200 + 10 fits, so row 0
        // and x = -352 + 10 + 100 = -242.
        float space = w % 700f; // space left on current row
        
        // check whether width of current card will exceed 700
        if ((space + this.GetComponent<RectTransform>().sizeDelta.x + tol) > 700) {
            w += (700-space) + tol;
            row = Mathf.FloorToInt(w/700);
            // Adds the chunk for row - 1 if the list has no entry there yet, otherwise overwrites
            // it.
            if (row > Initialized_Game.empty_chunk.Count) {
                Initialized_Game.empty_chunk.Add(700 - space);
                Initialized_Game.empty_chunk_right_id.Add(card_id);
            }
            else {
                Initialized_Game.empty_chunk[row-1] = 700 - space;
                Initialized_Game.empty_chunk_right_id[row-1] = card_id;
            }
            end_pos = start_end_pos + new Vector3(tol + this.GetComponent<RectTransform>().sizeDelta.x*0.5f, -row*60);
        } else {
            row = Mathf.FloorToInt(w/700);
            end_pos = start_end_pos + new Vector3(space + this.GetComponent<RectTransform>().sizeDelta.x*0.5f, -row*60);
        }

        // A card not yet listed is appended, so it lands at the end of the layout.
        if (!isFound) {
            Initialized_Game.collected_card_id.Add(card_id);
            Initialized_Game.collected_card_width.Add(this.GetComponent<RectTransform>().sizeDelta.x);
        }
        speed = Vector3.Magnitude(this.GetComponent<RectTransform>().localPosition - end_pos);
    }

    void DoTransition() {
        // Moves speed * 2 units per second; played turns true on the frame after end_pos is
        // reached exactly.
        if (this.GetComponent<RectTransform>().localPosition != end_pos)
        this.GetComponent<RectTransform>().localPosition = Vector3.MoveTowards(this.GetComponent<RectTransform>().localPosition, end_pos, speed*2f * Time.deltaTime);
        else
        played = true;
    }

    /// <summary>
    /// After insertion this takes the card out of the layout. It zeroes empty chunks from its row
    /// onward, and the previous row's chunk if this card's wrap made it, then removes its entries.
    /// Every later card is recomputed and has played reset, so each glides to its new place and
    /// ignores input until it arrives; an unlisted card changes nothing.
    /// </summary>
    void UpdateCardPos() {
        for (int i = 0; i < Initialized_Game.collected_card_id.Count; i++) {
            if (Initialized_Game.collected_card_id[i] == this.card_id)
            {

                for (int j = row; j < Initialized_Game.empty_chunk.Count; j++)
                {
                    Initialized_Game.empty_chunk[j] = 0;
                }

                if (row != 0)
                {
                    if (card_id == Initialized_Game.empty_chunk_right_id[row - 1])
                        Initialized_Game.empty_chunk[row - 1] = 0;
                }
                Initialized_Game.collected_card_width.RemoveAt(i);
                Initialized_Game.collected_card_id.RemoveAt(i);

                for (int j = i; j < Initialized_Game.collected_card_id.Count; j++)
                {
                    // card_list is indexed by card_id, the child index set by Initialized_Game.
                    Initialized_Game.card_list[Initialized_Game.collected_card_id[j]].CalculateEndPos();
                    Initialized_Game.card_list[Initialized_Game.collected_card_id[j]].played = false;
                }

                break;
            }
        }
    }

}
