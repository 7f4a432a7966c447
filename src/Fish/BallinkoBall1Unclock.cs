/*
 * Shows ball A's hit progress like the view with an effect object, but without one. ShowPro tweens
 * the "_Mask" texture offset of the mesh's material to GetEndValue(count) and sets the first count
 * tips to the white sprite. Once count reaches Ballinko.inst.ballAMaxHit it hides all the tips.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

namespace Fish
{
    public class BallinkoBall1Unclock : MonoBehaviour
    {
        public MeshRenderer mesh;
        public Material material;
        public Image[] proTips;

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
            material = mesh.material;
            var value = GetEndValue(count);
            // Only x depends on the count; y stays at 0.25, and the tween lasts duration seconds.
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
            // Below ballAMaxHit the tips stay as they are, since this view has no effect to switch
            // on.
            if (count >= Ballinko.inst.ballAMaxHit)
            {
                for (int i = 0; i < proTips.Length; i++)
                {
                    proTips[i].gameObject.SetActive(false);
                }
            }
        }

        /// <summary>
        /// Counts 0 to 4 use this view's own offsets; for example, 1 gives -0.45. Any other count
        /// gives 1, the same as count 0.
        /// </summary>
        public float GetEndValue(int count)
        {
            switch (count)
            {
                case 0:
                    return 1f;
                case 1:
                    return -0.45f;
                case 2:
                    return -2f;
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
