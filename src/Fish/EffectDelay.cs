/*
 * EffectDelay holds back an effect for delayTime seconds on every enable. It hides each child
 * object, disables the Animators on its own object and pauses its ParticleSystem, then PlayAnim
 * reverses all three through a timed Invoke. Disabling cancels the pending call, so each enable
 * restarts the full delay. EffectRotate spins its transform by a fixed Euler step every frame
 * until Pause is called, and Resume restarts it.
 */
using UnityEngine;

namespace Fish
{
    /// <summary>
    /// 延迟播放效果,自动开始播放
    /// </summary>
    public class EffectDelay : MonoBehaviour
    {
        public float delayTime = 0;

        //延迟播放Animator
        Animator[] animators;

        //延迟播放特效
        ParticleSystem particle;

        void OnEnable()
        {
            animators = GetComponents<Animator>();
            particle = GetComponent<ParticleSystem>();

            // Delays at or below 0.001 s count as none, so the effect is left untouched and plays
            // at once.
            if (delayTime > 0.001f)
            {
                HideParticle();
                Invoke("PlayAnim", delayTime);
            }
        }

        void OnDisable()
        {
            if (delayTime > 0.001f)
            {
                CancelInvoke("PlayAnim");
            }
        }

        void HideParticle()
        {
            for (int i = 0; i < transform.childCount; i++)
            {
                transform.GetChild(i).gameObject.SetActive(false);
            }

            for (int i = 0; i < animators.Length; i++)
            {
                animators[i].enabled = false;
            }

            if (particle)
            {
                particle.Pause();
            }
        }

        void PlayAnim()
        {
            for (int i = 0; i < transform.childCount; i++)
            {
                transform.GetChild(i).gameObject.SetActive(true);
            }

            for (int i = 0; i < animators.Length; i++)
            {
                animators[i].enabled = true;
            }

            if (particle)
            {
                particle.Play();
            }
        }

    }


    public class EffectRotate : MonoBehaviour
    {
        public Vector3 rotate = Vector3.zero;

        private bool isPause = false;

        void Update()
        {
            if (rotate != Vector3.zero && !isPause)
            {
                // The step is applied per frame, not scaled by Time.deltaTime, so the turn speed
                // follows the frame rate.
                this.transform.Rotate(rotate);
            }
        }

        public void Pause()
        {
            isPause = true;
        }

        public void Resume()
        {
            isPause = false;
        }
    }
}
