/*
 * Backs a settings screen. Start copies the current BGM and SE volumes into the sliders and checks
 * the toggle for the active language. Slider changes are forwarded to SoundMgr, and volumes are
 * saved only when the pointer is released.
 */
using UnityEngine;
using UnityEngine.UI;

public class SettingCtr : MonoBehaviour
{
    public Slider bgmSlider;
    public Slider seSlider;
    public Toggle langJPTgl;
    public Toggle langENTgl;

    void Start ()
    {
        bgmSlider.value = SoundMgr.instance.BGMVolume();
        seSlider.value = SoundMgr.instance.SEVolume();

        // Any language other than Japanese checks the English toggle.
        if (GameMgr.instance.localize.langType == LocalizeMgr.LangType.JAPANESE)
        {
            langJPTgl.isOn = true;
        }
        else
        {
            langENTgl.isOn = true;
        }
    }

    public void SetBGMVol(float vol)
    {
        SoundMgr.instance.SetBGMVolume(vol);
    }

    public void SetSEVol(float vol)
    {
        SoundMgr.instance.SetSEVolume(vol);
    }

    public void OnPointerUpFromVolume()
    {
        // Saving only on pointer release gives one save per slider drag instead of one per value
        // change.
        GameMgr.instance.save.SaveVol();
    }

    public void ShowHelp()
    {
        if (GameMgr.instance.localize.IsJapanese)
        {
            Application.OpenURL("http://gamehelp.example/lastexplorer-help-jp/");
        }
        else
        {
            Application.OpenURL("http://gamehelp.example/lastexplorer-help-en/");
        }
    }

    public void Quit()
    {
        Application.Quit();
    }
}
