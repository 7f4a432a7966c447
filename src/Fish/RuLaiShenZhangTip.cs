/*
 * Holds inspector references to two particle objects and a title picture.
 */
using UnityEngine;
namespace Fish
{
    public class RuLaiShenZhangTip : MonoBehaviour
    {
        public GameObject particleObj1;
        public GameObject particleObj2;

        public GameObject titlePic;
    }

}
