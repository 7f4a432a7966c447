/*
 * After a two-second pause, flies the first count children of the first child layout group one by
 * one to a fixed screen point while shrinking them, then destroys the whole object once the last
 * flight ends.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

namespace Fish
{
    public class CannonGiftCollect : MonoBehaviour
    {
        public void Play(int count)
        {
            StartCoroutine(Run(count));
        }

        private IEnumerator Run(int count)
        {
            yield return new WaitForSeconds(2.0f);
            // Destroying the Animation components stops any clips on the children before the move
            // and scale actions take over.
            foreach (var ani in GetComponentsInChildren<Animation>())
            {
                Destroy(ani);
            }

            Transform hLayout = GetComponentInChildren<LayoutGroup>().transform;

            // The target is (258, 40) minus half the UI width and height; with a 1280x720 UI that
            // is (-382, -320).
            Vector2 toPos = new Vector2(258 - Position.halfUIWidth, 40 - Position.halfUIHeight);
            for (int i = 0; i < count; i++)
            {
                hLayout.GetChild(i).gameObject.RunAction(
                    GAction.Sequence(
                        GAction.DelayTime(0.2f * i),
                        GAction.Spawn(
                            GAction.MoveTo(0.5f, toPos),
                            GAction.ScaleTo(0.5f, 0, 0, 1)
                            )
                        )
                    );
            }

            // The last child starts at 0.2 × (count - 1) and needs 0.5 s, so the object outlives
            // it by 0.2 s; with count 3 it flies from 0.4 s to 0.9 s and the object goes at 1.1 s.
            Destroy(gameObject, 0.5f + 0.2f * count);
        }
    }
}
