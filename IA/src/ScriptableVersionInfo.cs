/*
 * Asset that holds a two-part version, formats it as zero-padded numbers such as 01.05, and
 * compares it part by part with a dotted version string.
 */
using UnityEngine;

public class ScriptableVersionInfo : ScriptableObject
{
  public const string path = "VersionInfo";
  public int versionMajor;
  public int versionMinor;

  public string GetVersion()
  {
    return versionMajor.ToString("D2") + "." + versionMinor.ToString("D2");
  }

  /// <summary>
  /// Compares parts left to right and stops at the first part that differs. If this asset's number
  /// is lower it returns false; if higher, it returns true, or false with onlySame; if all parts
  /// are equal, it returns true. Missing parts count as 0 and unparsable parts are skipped.
  /// Example: asset 01.05 against "1.4" gives true, and against "1.6" gives false.
  /// </summary>
  public bool IsLocalVersionUpdated(string version, bool onlySame = false)
  {
    string[] recVersionSplit = GetVersion().Split('.');
    string[] localVersionSplit = version.Split('.');

    int size = System.Math.Max(recVersionSplit.Length, localVersionSplit.Length);
    int[] recVersionInt = new int[size];
    int[] localVersionInt = new int[size];
    System.Array.Clear(recVersionInt, 0, size);
    System.Array.Clear(localVersionInt, 0, size);
    int v = 0;
    foreach (string val in recVersionSplit)
    {
      if (!int.TryParse(val, out recVersionInt[v]))
      {
        recVersionInt[v] = -999;
      }
      v++;
    }
    v = 0;
    foreach (string val in localVersionSplit)
    {
      if (!int.TryParse(val, out localVersionInt[v]))
      {
        localVersionInt[v] = -999;
      }
      v++;
    }

    for (int i = 0; i < size; i++)
    {
      if (recVersionInt[i] == -999 || localVersionInt[i] == -999)
      {
        continue;
      }

      if (recVersionInt[i] < localVersionInt[i])
      {
        return false;
      }
      else if (recVersionInt[i] > localVersionInt[i])
      {
        if (onlySame)
          return false;
        else
          return true;

      }
    }

    return true;
  }
}
