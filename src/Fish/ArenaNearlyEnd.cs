/*
 * Displays the number of minutes left that the caller passes in.
 */
using UnityEngine;
using UnityEngine.UI;

namespace Fish
{
    public class ArenaNearlyEnd : MonoBehaviour
    {
        public Text textMinute;

        public void SetData(int minute)
        {
            textMinute.text = minute.ToString();
        }

    }
}
