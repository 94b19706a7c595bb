/*
 * Fills the resolution dropdown from the screen's supported resolutions and preselects the current
 * one. It then applies the volume, fullscreen and resolution choices sent from the UI.
 */
using System.Collections.Generic;
using UnityEngine;
using TMPro;
using UnityEngine.Audio;

public class SettingsManager : MonoBehaviour
{
    Resolution[] resolutions;
    public TMP_Dropdown dropdown;
    public AudioMixer audioMixer;
    // Start is called before the first frame update
    void Start()
    {
        resolutions = Screen.resolutions;

        dropdown.ClearOptions();

        List<string> options = new List<string>();

        // Stays 0 if no entry matches the current size. If several entries share that size, the
        // last one is chosen.
        int currentResolutionIndex = 0;

        for (int i = 0; i < resolutions.Length; i++)
        {
            string option = resolutions[i].width + "x" + resolutions[i].height;
            options.Add(option);

            if(resolutions[i].width == Screen.currentResolution.width && resolutions[i].height == Screen.currentResolution.height)
            {
                currentResolutionIndex = i;
            }
        }

        // Options are added in the same order as resolutions, so a dropdown index is also an index
        // into that array for SetResolution.
        dropdown.AddOptions(options);
        dropdown.value = currentResolutionIndex;
        dropdown.RefreshShownValue();
    }

    // Update is called once per frame
    void Update()
    {
        
    }

    public void SetVolume(float volume)
    {
        // The slider value is passed unchanged to the mixer parameter named "volume", which the
        // mixer must expose.
        audioMixer.SetFloat("volume", volume);
    }

    public void SetFullscreen(bool isToggle)
    {
        Screen.fullScreen = isToggle;
    }

    public void SetResolution(int resolutionIndex)
    {
        Resolution resolution = resolutions[resolutionIndex];
        // Keeps the current fullscreen setting while only the size changes.
        Screen.SetResolution(resolution.width,resolution.height,Screen.fullScreen);
    }
}
