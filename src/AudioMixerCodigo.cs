/*
 * Slider handlers pass each slider's value to a volume method, which writes it in decibels to an
 * exposed parameter on its own mixer. The music path and the effects path work the same way.
 */
using UnityEngine;
using UnityEngine.Audio;
using UnityEngine.UI;

public class AudioMixerCodigo : MonoBehaviour
{
    public AudioMixer sfx;
    public AudioMixer musica;
    public const string Musica = "MusicV";
    public const string SFX_mixer = "SFXV";
    public Slider MS;
    public Slider FXS;

    private void Start()
    {
       
    }
    public void MoverSlider_Musica()
    {
        Music_Volumen(MS.value);
    }

    public void MoverSlider_SFX()
    {
        SFX_Volumen(FXS.value);
    }

    public void Music_Volumen(float volumen)
    {
        // Zero is caught because log10(0) is negative infinity, so silence is written as -80 dB
        // instead.
        if (volumen == 0)
        {
            musica.SetFloat(Musica, -80);
        }
        else
        {
            // This converts linear gain to decibels: 1 gives 0 dB, and 0.5 gives 20 × log10(0.5) ≈
            // -6 dB.
            musica.SetFloat(Musica, Mathf.Log10(volumen) * 20);
   
        }
    }
    public void SFX_Volumen(float SFX)
    {
        if (SFX == 0)
        {
            sfx.SetFloat(SFX_mixer, -80);
        }
        else
        {
            sfx.SetFloat(SFX_mixer, Mathf.Log10(SFX) * 20);
        }
    }
    void Update()
    {

    }
}
