/*
 * Shows ball B's hit progress. ShowPro tweens the "_Mask" texture offset on the mesh's material to
 * GetEndValue(count), sets the first count tips to the white sprite and the rest to the plain one.
 * Once count reaches Ballinko.inst.ballBMaxHit it hides the tips; below that it switches eff on.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

namespace Fish
{
    public class BallinkoBall2 : MonoBehaviour
    {
        public MeshRenderer mesh;
        public Material material;
        public Image[] proTips;
        public GameObject eff;

        // Start is called before the first frame update
        void Start()
        {
            // Start already takes the renderer's material instance, and ShowPro takes it again
            // before each tween.
            material = mesh.material;
            for (int i = 0; i < proTips.Length; i++)
            {
                proTips[i].gameObject.AddComponent<SortingNode>();
            }
        }

        public void ShowPro(int count, float duration = 0.25f)
        {
            material = mesh.material;
            var value = GetEndValue(count);
            material.DOOffset(new Vector2(value, 0.25f), "_Mask", duration);
            for (int i = 0; i < proTips.Length; i++)
            {
                if (i < count)
                {
                    proTips[i].sprite = Asset.LoadSprite("atlas_ballinko_heat", "ballinko_heat_column_white");
                }
                else
                {
                    proTips[i].sprite = Asset.LoadSprite("atlas_ballinko_heat", "ballinko_heat_column");
                }
            }
            // Reaching ballBMaxHit hides the tips. Below it, eff is switched on, and nothing in
            // this class switches it off.
            if (count >= Ballinko.inst.ballBMaxHit)
            {
                for (int i = 0; i < proTips.Length; i++)
                {
                    proTips[i].gameObject.SetActive(false);
                }
            }
            else
            {
                eff.SetActive(true);
            }
        }

        /// <summary>
        /// Uses the same offsets as the ball A view with an effect: count 0 gives 2 and count 4
        /// gives -5.8. Any other count gives 1.
        /// </summary>
        public float GetEndValue(int count)
        {
            switch (count)
            {
                case 0:
                    return 2f;
                case 1:
                    return -0.57f;
                case 2:
                    return -2.2f;
                case 3:
                    return -3.6f;
                case 4:
                    return -5.8f;
                default:
                    return 1f;
            }
        }
    }
}
