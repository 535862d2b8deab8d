/*
 * Groups one answer's data: validity and display flags, id, dialog lines, and card objects.
 */
using UnityEngine;
using System.Collections.Generic;
public struct Valid_ans
{
    public bool isValid;
    public int id;
    public Ans ans;
    public List<string> dialog_s;
    public bool has_new_card;
    public bool text_displayed;
    public List<GameObject> card;
}
