/*
 * Copies a folder of asset bundles from the project's Art directory into the persistent data path
 * at startup. It then keeps the Start coroutine alive until the assigned FrLoadAssetBundleScript
 * reports bInit.
 */
using UnityEngine;
using System.Collections;
using System.IO;

public class LoadingScript : MonoBehaviour
{
    public FrLoadAssetBundleScript fabScript;

    IEnumerator Start()
    {
        // The copy runs synchronously before the first yield, so the whole tree is in place before
        // the wait begins. A relative source path resolves against the process working directory.
        CopyDirectory("Assets/Art/assetbundles_pc", Application.persistentDataPath + "/assetbundles_pc");


        while (!fabScript.bInit)
        {
            yield return 0;
        }
    }

	// Update is called once per frame
    void Update()
    {
    }


    //拷贝创建目录到指定的目录
    void CopyDirectory(string sourceDirName, string destDirName)
    {
        // Source attributes are copied only onto a folder this call creates; an existing
        // destination keeps its own.
        if (!Directory.Exists(destDirName))
        {
            Directory.CreateDirectory(destDirName);
            File.SetAttributes(destDirName, File.GetAttributes(sourceDirName));
        }
        // Appending a separator lets file and folder names be joined below by plain concatenation.
        if (destDirName[destDirName.Length - 1] != Path.DirectorySeparatorChar)
            destDirName = destDirName + Path.DirectorySeparatorChar;
        string[] files = Directory.GetFiles(sourceDirName);
        foreach (string file in files)
        {
            // Overwrite is on, and each copy is then set to Normal, so a read-only source does not
            // leave a read-only copy.
            File.Copy(file, destDirName + Path.GetFileName(file), true);
            File.SetAttributes(destDirName + Path.GetFileName(file), FileAttributes.Normal);
        }
        string[] dirs = Directory.GetDirectories(sourceDirName);
        foreach (string dir in dirs)
        {
            CopyDirectory(dir, destDirName + Path.GetFileName(dir));
        }
    }
}
