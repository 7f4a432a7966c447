/*
 * Shows the dot while GameNotify reports the named notice as on, checking when the name is set and
 * on each game_notify while enabled.
 */
using UnityEngine;

namespace Fish
{
    /// <summary>
    /// A red dot that shows while its notice (GameNotify) is on.
    /// </summary>
    public class GameRedDot : MonoBehaviour
    {
        public GameObject dot;
        private string dotName;

        public void SetDotName(string name)
        {
            dotName = name;
            // Checks at once, so the dot is right without waiting for the next notice.
            Refresh();
        }

        void OnEnable()
        {
            // Enabling does not check, so a change made while disabled shows only after the next
            // game_notify or SetDotName.
            EventCenter.Listen("game_notify", OnEventGameNotify);
        }

        void OnDisable()
        {
            EventCenter.Ignore("game_notify", OnEventGameNotify);
        }

        void OnEventGameNotify(params object[] args)
        {
            Refresh();
        }

        private void Refresh()
        {
            // Until a name is set, the dot keeps its prefab state.
            if (dotName != null)
            {
                dot.SetActive(GameNotify.Inst.GetNotify(dotName));
            }
        }
    }
}
