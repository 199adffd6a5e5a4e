/*
 * Finds a descendant by name: tries the parent's direct Find first, then recurses depth-first into
 * each child in order, returning null when nothing matches.
 */
using UnityEngine;
public static class TransformExtension  {

    public static Transform FindChildByRecursive(this Transform aParent, string aName)
    {
        var result = aParent.Find(aName);
        if (result != null)
            return result;
        foreach (Transform child in aParent)
        {
            result = child.FindChildByRecursive(aName);
            if (result != null)
                return result;
        }
        return null;
    }


}
