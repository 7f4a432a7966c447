/*
 * Shows ball A's hit progress. ShowPro tweens the x offset of the "_Mask" texture on the mesh's
 * material to the position GetEndValue picks for the count. It then sets the first count tip
 * images to the white sprite and the rest to the plain one. Once count reaches
 * Ballinko.inst.ballAMaxHit it hides the tips; otherwise it turns on eff.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

namespace Fish
{
    public class BallinkoBall1 : MonoBehaviour
    {
        public MeshRenderer mesh;
        public Material material;
        public Image[] proTips;
        public GameObject eff;

        // Start is called before the first frame update
        void Start()
        {
            for (int i = 0; i < proTips.Length; i++)
            {
                proTips[i].gameObject.AddComponent<SortingNode>();
            }
        }

        public void ShowPro(int count, float duration = 0.25f)
        {
            // Renderer.material hands this renderer its own material instance, so the offset tween
            // does not change other objects that share the asset.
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
            // With ballAMaxHit at 0, as Release leaves it, any count of 0 or more hides the tips.
            if (count >= Ballinko.inst.ballAMaxHit)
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
        /// Counts 0 to 4 map to fixed offsets; for example, count 2 gives -2.2. Any other count,
        /// negatives included, gives 1.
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
