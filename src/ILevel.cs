/*
 * Abstract level contract: subclasses map an Ans to dialogue and a Valid_ans, expose completion
 * and bilingual congratulation text, and mark texts displayed by index.
 */
using UnityEngine;

public abstract class ILevel : MonoBehaviour
{
    protected abstract Valid_ans[] _valid_ans_list { get; set; }
    protected abstract int[] _movable_item_state { get; set; }
    public abstract string congraz_ch { get; set; }
    public abstract string congraz_eng { get; set; }

    public abstract bool level_complete { get; set; }
    public abstract string GetDialogue(Ans a);
    public abstract Valid_ans GetValidAns(Ans a);
    public abstract void SetTextDisplayedToTrue(int i);

}
