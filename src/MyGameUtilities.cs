using System.IO;
using UnityEngine;

public static class MyGameUtilities
{
    /// <summary>
    /// How many times the character occurs in the path.
    /// </summary>
    public static int CountCharsInPath(string path, char c)
    {
        int count = 0;
        foreach (char character in path)
        {
            if (character == c) { count++; }
        }
        return count;
    }

    /// <summary>
    /// The first descendant of the parent with that name, searched depth first, or null.
    /// </summary>
    public static GameObject ReturnDecendantOfParent(GameObject parent, string name)
    {
        for (int i = 0; i < parent.transform.childCount; i++)
        {
            GameObject child = parent.transform.GetChild(i).gameObject;
            if (child.name == name) { return child; }
            GameObject found = ReturnDecendantOfParent(child, name);
            if (found != null) { return found; }
        }
        return null;
    }

    /// <summary>
    /// Copies every file and folder of the source folder into the target folder, which is created.
    /// </summary>
    public static void Copy(string sourceDirectory, string targetDirectory)
    {
        Directory.CreateDirectory(targetDirectory);
        foreach (string file in Directory.GetFiles(sourceDirectory))
        {
            File.Copy(file, Path.Combine(targetDirectory, Path.GetFileName(file)), true);
        }
        foreach (string directory in Directory.GetDirectories(sourceDirectory))
        {
            Copy(directory, Path.Combine(targetDirectory, Path.GetFileName(directory)));
        }
    }
}
