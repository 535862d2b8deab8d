/*
 * Turns background taps into a static skip request while the intro text, tutorial hint or insert
 * dialogue is pending; begin_text_display consumes it.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class background_skip : MonoBehaviour, IPointerClickHandler
{
    public static bool skip_tapped;
    // Start is called before the first frame update
    void Start()
    {
        skip_tapped = false;
    }

    public void OnPointerClick(PointerEventData eventData)
    {
        if (!begin_text_display.text_finished || !begin_text_display.isTutPlayed || !insert.isDialogPlayed)
            skip_tapped = true;
    }
}
