/*
 * Marks an asset bundle path as one to keep when the path contains any of five substrings anywhere
 * in it, such as "png" in a folder name; the match is case-sensitive.
 */
using UnityEngine;

using Libra.Unity;

public class LegendDoNotDestroyAbList : IDoNotDestroyABList
{
    public LegendDoNotDestroyAbList()
    {

    }
    public bool IsDoNotDestroyAssetBundle(string path)
    {
        if (path.Contains("loading")
            || path.Contains("mouseeffect")
            || path.Contains("fadeeffect")
            || path.Contains("png")
			|| path.Contains ("audio")
            )
        {
            return true;
        }
        return false;
    }
}
