/*
 * Plays a random greenie sound from the clips in the GreenieNoises resources folder, never the
 * same clip twice in a row; Start publishes the instance in a static field.
 */
using UnityEngine;


public class PlayNoises : MonoBehaviour
{
    public static PlayNoises Green;
    public AudioSource audio;
    
    public AudioClip[] hehoos;

    public int randomHehoo;

    
    void Start()
    {
        Green = this;

        audio = GetComponent<AudioSource>();
        hehoos = Resources.LoadAll<AudioClip>("GreenieNoises");
        

    }
    
    public void Noises()
    {
        randomHehoo = RepeatCheck(randomHehoo, hehoos.Length);

        audio.PlayOneShot(hehoos[randomHehoo]);
        audio.Play();
    }
    
    private int RepeatCheck(int previousIndex, int range)
    {
        // Random.Range on ints excludes the top, so with 4 clips and previous 2, a draw of 2 is
        // retried until 0, 1 or 3 comes up.
        int index = Random.Range(0, range);

        while(index == previousIndex)
        {
            index = Random.Range(0, range);
        }

        return index;
    }
}
