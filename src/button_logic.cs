/*
 * Public callbacks that load scene 0, quit the application, copy slider values into BGM and SFX
 * volumes, and toggle the settings view.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;


public class button_logic : MonoBehaviour
{
    public Slider slider;
    public Slider slider2;

    public AudioSource BGM;
    public AudioSource[] SFX;

    public GameObject setting_scroll_view;
    /// <summary>
    /// Starts false, so the first toggle opens the panel; it tracks the last SetActive call, not
    /// the panel's real state.
    /// </summary>
    private bool isSettingOpen;

    public void btn_BackToMenu() {
        SceneManager.LoadScene(0);
    }

    public void btn_Quit() {
        Application.Quit();
    }

    public void slider_BGM_Volume() {
        BGM.volume = slider.value;
    }

    public void slider_SFX_Volume() {
        for (int i = 0; i < SFX.Length; i++) {
            SFX[i].volume = slider2.value;
        }
    }

    public void btn_setting_clicked() {
        if (isSettingOpen)
        {
            setting_scroll_view.SetActive(false);
            isSettingOpen = false;
        }
        else
        {
            setting_scroll_view.SetActive(true);
            isSettingOpen = true;
        }
    }
}
