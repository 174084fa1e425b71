/*
 * Keeps paired layers of looped music running and crossfades between them every frame according to
 * GameManager.hellState, and plays random chain sounds only while hellState is true. Start begins
 * every source together so the layers stay in sync. After that, Update only changes volumes. Index
 * 0 of each array is the layer raised while hellState is true, and index 1 is the one raised
 * otherwise.
 */
using UnityEngine;
using UnityEngine.Audio;

public class AudioManager : MonoBehaviour
{
    int t = 1;
    public AudioSource[] melody;
    public AudioSource[] bass;
    public AudioSource[] chords;
    public AudioMixer melodyMix;
    public AudioMixer bassMix;
    public AudioMixer hvChordMix;
    public AudioMixer hllChordMix;
    public AudioSource[] chainSfx;

    int decrease = 1;
    public bool melodyRising;

    private float max;
    private int increase;

    private void Start()
    {
        for (int i = 0; i < melody.Length; i++)
        {
            melody[i].Play();
        }
        // Each array needs at least two sources, since indices 0 and 1 are used directly here and
        // in Update.
        melody[0].volume = 0;
        melody[1].volume = 0;

        for (int i = 0; i < bass.Length; i++)
        {
            bass[i].Play();
        }

        bass[0].volume = 0;
        bass[1].volume = 1;

        for (int i = 0; i < chords.Length; i++) {
            chords[i].Play();
        }
        chords[0].volume = 0;
        chords[1].volume = 0;

        melodyRising = true;
    }

    private void Update()
    {
        // hellState true gives increase 0 and decrease 1, so the index-0 sources get louder; false
        // swaps the two indices.
        if (GameManager.hellState)
        {
            increase = 0;
            decrease = 1;
        } else
        {
            increase = 1;
            decrease = 0;
        }

        if (increase == 1)
        {
            bass[0].volume = 0;
            bass[1].volume = 1;
        } else
        {
            bass[0].volume = 1;
            bass[1].volume = 0;
        }

        if (melodyRising)
        {
            // max grows by 0.0001 per frame, so the melody reaches its 0.8 cap after about 8000
            // frames and then stops rising, since only Start sets melodyRising true in this class.
            max += 0.0001f;
        }
        if (max > 0.8)
        {
            max = 0.8f;
            melodyRising = false;
        }

        // Chords fade by 0.0001 per frame, so a full swap from 0 to 1 takes about 10000 frames,
        // while melody and bass jump at once to max and 0.
        if (chords[decrease].volume > 0)
        {
            chords[decrease].volume -= 0.0001f;
        }
        if (chords[increase].volume < 1)
        {
            chords[increase].volume += 0.0001f;
        }


        if (melody[increase].volume != max)
        {
            melody[increase].volume = max;
        }
        if (melody[decrease].volume != 0)
        {
            melody[decrease].volume = 0;
        }

        if (bass[increase].volume != max)
        {
            bass[increase].volume = max;
        }
        if (bass[decrease].volume != 0)
        {
            bass[decrease].volume = 0;
        }
    }

    private void FixedUpdate()
    {
        t++;
        // t is an int but the divisor is a float, so the division keeps fractions. The divisor is
        // normally 3, 6, 9, 12 or 15, picked anew each step. A sound plays whenever the floored
        // quotient is a multiple of 50, e.g. t = 450 with divisor 9 gives 50, and also while t is
        // below the divisor, since the quotient floors to 0.
        if (Mathf.Floor(t / ( 3 * Mathf.Ceil(Random.value * 5))) % 50 == 0) {

            if (GameManager.hellState)
            {
                chainSfx[Random.Range(0, chainSfx.Length)].Play();
            }
        }
    }

    public void SetVolume(float x = 0)
    {
        // Only the melody mixer is changed; x goes straight to its exposed "MasterVolume"
        // parameter and defaults to 0.
        melodyMix.SetFloat("MasterVolume", x);
    }
}
