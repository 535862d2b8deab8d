using UnityEngine;
using UnityEngine.UI;

public class adjust_size : MonoBehaviour
{
    // Start is called before the first frame update
    void Start()
    {
        // Sizes the rect to the screen in pixels once at start; later resolution or orientation
        // changes are not followed.
        this.GetComponent<RectTransform>().sizeDelta = new Vector2(Screen.width, Screen.height);
    }

    // Update is called once per frame
    void Update()
    {
        
    }
}
