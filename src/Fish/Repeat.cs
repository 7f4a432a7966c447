/*
 * Spawns timed copies of its own GameObject. Start hides the object and schedules the first spawn
 * after StartDelayTime; each spawn shows the original, clones it under the same parent, destroys
 * the clone after DestoryTime and schedules the next spawn InvokeTime later, either RepeatTime
 * times in total or without end.
 */
using UnityEngine;

namespace Fish
{
    public  class Repeat : MonoBehaviour
    {

        public int RepeatTime=4;
        public float InvokeTime=1f;
        public float DestoryTime = 1f;
        public bool RepeatForever;
        public float StartDelayTime;
        int repeatCounter;

        void Start()
        {
            if (!RepeatForever)
            {
                Invoke("RepeatFunc", StartDelayTime);
            }
            else
            {
                Invoke("RepeatForeverFunc", StartDelayTime);
            }
            this.gameObject.SetActive(false);
        }

        void RepeatFunc()
        {
            // With the default RepeatTime of 4, four clones appear, InvokeTime apart.
            if (repeatCounter >= RepeatTime) return;
            this.gameObject.SetActive(true);
            var clone = Instantiate(gameObject, transform.parent);
            // Disabling the copy's Repeat keeps its Start from running, so clones never spawn
            // clones of their own.
            clone.GetComponent<Repeat>().enabled = false;
            GameObject.Destroy(clone, DestoryTime);
            repeatCounter++;
            Invoke("RepeatFunc", InvokeTime);

        }
        /// <summary>
        /// Shows the original, then clones it every InvokeTime with no limit.
        /// </summary>
        void RepeatForeverFunc()
        {
            this.gameObject.SetActive(true);
            var clone = Instantiate(gameObject, transform.parent);
            clone.GetComponent<Repeat>().enabled = false;
            GameObject.Destroy(clone, DestoryTime);
            Invoke("RepeatForeverFunc", InvokeTime);
        }
    }
}
