/*
 * Computes the English start position of this card from the laid-out glyphs of two texts. Start
 * lays out textComp and textComp2 with TextGenerator and takes the first vertex of one glyph in
 * each. It stores the difference in the card component on the same object as start_Pos_eng, which
 * card.Start reads.
 */
using UnityEngine;
using UnityEngine.UI;

public class FindCharPos : MonoBehaviour
{
    public Text textComp;
    public Canvas canvas;
    private TextGenerator textGen;

    public Text textComp2;
    private TextGenerator textGen2;


    public int first_char_index;

    // Start is called before the first frame update
    void Start()
    {

        string tempStr = textComp.text;
        textGen = new TextGenerator(tempStr.Length);
        Vector2 extents = textComp.gameObject.GetComponent<RectTransform>().rect.size;
        var settings = textComp.GetGenerationSettings(extents);

        textGen.Populate(tempStr, settings);

        string tempStr2 = textComp2.text;
        Vector2 extents2 = textComp2.gameObject.GetComponent<RectTransform>().rect.size;
        TextGenerationSettings settings2 = textComp2.GetGenerationSettings(extents2);

        textGen2 = new TextGenerator(tempStr2.Length);
        textGen2.Populate(tempStr2, settings2);


        // Each glyph has four vertices, so first_char_index * 4 picks the first vertex of that
        // character, offset here relative to the canvas; pos2 is the card label's first glyph
        // relative to this card.
        Vector3 pos = textGen.verts[first_char_index * 4].position + 
            this.textComp.transform.position - this.canvas.transform.position;

        Vector3 pos2 = textGen2.verts[0].position + textComp2.transform.position - this.transform.position;

        this.GetComponent<card>().start_Pos_eng = pos - pos2;
    }
    
}
