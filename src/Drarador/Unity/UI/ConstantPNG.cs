/*
 * Holds a list of image names set in the Inspector.
 */
using UnityEngine;
using System.Collections.Generic;

namespace Drarador.Unity.UI
{
    public class ConstantPNG : MonoBehaviour
    {
        public List<string> imageNameList = new List<string>();
    }
}
