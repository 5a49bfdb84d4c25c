using System.Collections.Generic;
using UnityEngine;

public class PlayMusic : MonoBehaviour
{
    /// <summary>
    /// Values index playlist, so playlist[0] is menu music and playlist[1] game music.
    /// </summary>
    public enum Musica
    {
        Musica_menu,
        Musica_Juego
    }
    public List<AudioSource> playlist;
    public List<AudioSource> SFXlist;
    /// <summary>
    /// -1 means no track; both fields are indices into playlist.
    /// </summary>
    public int lastMusicaLoop = -1;
    public int apagando_musica_loop = -1;
    public bool nodestruir;

    public bool TeclaMusicaJuego
    {
        get
        {
            // C and V switch tracks by hand for testing.
            return Input.GetKeyDown(KeyCode.C);
        }
    }
    public bool TeclaMusicaMenu
    {
        get
        {
            return Input.GetKeyDown(KeyCode.V);
        }
    }
    /// <summary>
    /// The previous track is marked for fade-out; choosing the current track again restarts it
    /// without fading another.
    /// </summary>
    public void PlayMusica(Musica _musica)
    {

        int val = (int)_musica;
        if (lastMusicaLoop != val)
        {//si la ultima musica no es diusta a la nueva ponerle ft out
            apagando_musica_loop = lastMusicaLoop ;//el lastmusica no ha cambiado aun
        }
        lastMusicaLoop = val;//cambiamos la ultima musica
        playlist[val].Play();//darle play a la nueva musica
    }
    void Start()
    {
        PlayerPrefs.GetInt("musica", 0);
    }
    public void nuevolv()
    {
        PlayMusica(Musica.Musica_Juego);
    }

    void Update()
    {
        //prueba

        if (TeclaMusicaJuego)
        {
            PlayMusica(Musica.Musica_Juego);
        }

        if (TeclaMusicaMenu)
        {
            PlayMusica(Musica.Musica_menu);
        }
        //---------

        //efecto de apagado final mucis
        if (apagando_musica_loop != -1)
        {
            if (playlist[apagando_musica_loop].volume > 0)
            {
                // About 0.01 per frame, so a fade takes roughly 100 frames whatever the frame
                // rate.
                playlist[apagando_musica_loop].volume -= 0.01f;//bajarle el volumen
            }
            if (playlist[apagando_musica_loop].volume <= 0 && playlist[apagando_musica_loop].isPlaying)
            {//cuando baja a cero el volumen stop
                playlist[apagando_musica_loop].Stop();
            }
        }

        if (lastMusicaLoop != -1)//musca inicial
        {
            // The current track rises back to full volume at the same per-frame rate.
            if (playlist[lastMusicaLoop].volume < 1)
            {
                playlist[lastMusicaLoop].volume += 0.01f;
            }
        }
    }
}
