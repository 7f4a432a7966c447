/*
 * Plays the clip named audioName once through Audio, delayTime seconds after Start: as music when
 * isBGM is set and as a sound effect otherwise.
 */
using UnityEngine;

namespace Fish
{
    public class AudioEvents : MonoBehaviour
    {
        public string audioName;
        public bool isBGM;
        public float delayTime;

        void Start()
        {
            Invoke("PlayAudio", delayTime);
        }

        void PlayAudio()
        {
            if (isBGM)
            {
                Audio.PlayMusic(audioName);
            }
            else
            {
                Audio.PlayEffect(audioName);
            }
        }

        // Update is called once per frame
        void Update()
        {

        }
    }
}
