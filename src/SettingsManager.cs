/*
 * Holds the music and effects switches: Start restores them from PlayerPrefs, defaulting to on,
 * and each toggle sets its flag, swaps the icon, shows one of its two buttons and saves the
 * choice.
 */
using UnityEngine;

public class SettingsManager : MonoBehaviour
{

    public static SettingsManager Instance;

    public bool isMusic;
    public bool isEffect;

    [Space(5)]
    public UI2DSprite musicIcon;
    public Sprite musicOn;
    public Sprite musicOff;
    public GameObject btnMusicOn;
    public GameObject btnMusicOff;
    [Space(5)]
    public UI2DSprite effectIcon;
    public Sprite effectOn;
    public Sprite effectOff;
    public GameObject btnEffectOn;
    public GameObject btnEffectOff;


    private void Awake()
    {
        Instance = this;
    }

    void Start()
    {
        // Going through the toggles, rather than setting the fields, keeps the icons, the buttons
        // and the SoundPlayer mute in step with the saved values.
        if (PlayerPrefs.GetInt("MusicOn", 1) == 1)
        {
            ToggleMusicOn();
        }
        else
        {
            ToggleMusicOff();
        }
        if (PlayerPrefs.GetInt("EffectOn", 1) == 1)
        {
            ToggleEffectsOn();
        }
        else
        {
            ToggleEffectsOff();
        }
    }

    private void SaveMusic()
    {
        // Only music mutes the SoundPlayer. The effects flag is read by FloatingText.
        SoundPlayer.Instance.MuteSounds(!isMusic);
        // Stored as 1 or 0 under the key that Start reads.
        if (isMusic)
        {
            PlayerPrefs.SetInt("MusicOn", 1);
        }
        else
        {
            PlayerPrefs.SetInt("MusicOn", 0);
        }
    }
    private void SaveEffects()
    {
        if (isEffect)
        {
            PlayerPrefs.SetInt("EffectOn", 1);
        }
        else
        {
            PlayerPrefs.SetInt("EffectOn", 0);
        }
    }

    /// <summary>
    /// Each toggle pair keeps exactly one of its two buttons active, and only the music pair
    /// changes the SoundPlayer mute state.
    /// </summary>
    public void ToggleMusicOn()
    {
        isMusic = true;
        musicIcon.sprite2D = musicOn;
        btnMusicOn.SetActive(true);
        btnMusicOff.SetActive(false);
        SaveMusic();
    }
    public void ToggleMusicOff()
    {
        isMusic = false;
        musicIcon.sprite2D = musicOff;
        btnMusicOn.SetActive(false);
        btnMusicOff.SetActive(true);
        SaveMusic();
    }

    public void ToggleEffectsOn()
    {
        isEffect = true;
        effectIcon.sprite2D = effectOn;
        btnEffectOn.SetActive(true);
        btnEffectOff.SetActive(false);
        SaveEffects();
    }
    public void ToggleEffectsOff()
    {
        isEffect = false;
        effectIcon.sprite2D = effectOff;
        btnEffectOn.SetActive(false);
        btnEffectOff.SetActive(true);
        SaveEffects();
    }
}
