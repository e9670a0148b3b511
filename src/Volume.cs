using UnityEngine;

public class Volume : MonoBehaviour
{
    private float musicSound = 1f;
    private AudioSource sound;

    void Start()
    {
        sound = GetComponent<AudioSource>();
        
    }

    void Update()
    {
        // Applied every frame so slider changes show at once.
        sound.volume = musicSound; //sets the audio of music controlled by the slider in title scene
    }
    public void changeVolume(float v)
    {
        musicSound = v;
    }

}
