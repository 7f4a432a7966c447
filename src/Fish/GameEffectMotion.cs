/*
 * Handles skipping a boss cutscene: the click handler stops sound effects, resumes music, raises
 * boss_cg_end and destroys its own object.
 */
using UnityEngine;
using UnityEngine.UI;

namespace Fish
{
    public class GameEffectMotion : MonoBehaviour
    {
        GameObject go;

        public float duringTime;
        // Use this for initialization
        void Start()
        {

        }

        // Update is called once per frame
        void Update()
        {

        }

        public void OnClickSkip()
        {
            Audio.StopEffect();
            Audio.ContinueMusic();
            EventCenter.Trigger("boss_cg_end");
            Destroy(this.gameObject);
        }
    }
}
