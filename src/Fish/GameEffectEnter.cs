/*
 * Base for boss entrance effects. Start finds the object tagged EffectUpperRoot, then calls the
 * virtual _BossComingEffect unless Game.isBossEvent is set, and subclasses override that call with
 * their own entrance. The default loads a boss_coming prefab chosen by fishResId under that root,
 * and destroys it and this object after 10 s.
 */
using UnityEngine;
namespace Fish
{
    public class GameEffectEnter : MonoBehaviour
    {
        public int fishId;
        public int fishResId;

        Transform effectUpperRoot;

        void Start()
        {
            effectUpperRoot = GameObject.FindGameObjectWithTag("EffectUpperRoot").transform;
            OnStart();
        }

        void OnStart()
        {
            if (!Game.isBossEvent)
            {
                _BossComingEffect();
            }
        }

        protected virtual void _BossComingEffect()
        {
            Debug.Log("_BossComingEffect  ResId:" + fishResId + "    effectUpperRoot:" + effectUpperRoot);
            Destroy(Asset.LoadPrefab(effectUpperRoot, "ui_boss_coming", "boss_coming_" + fishResId), 10);
            Destroy(gameObject, 10);
        }

        //播放画面特效
        protected void PlayScreenEffect()
        {
            Asset.LoadPrefab(effectUpperRoot, "effect", "effect_pingmu_" + fishResId);

        }
    }
}
