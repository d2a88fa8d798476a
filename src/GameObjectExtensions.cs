using UnityEngine;

public static class GameObjectExtensions
{
    /// <summary>
    /// This functions works as same as GameObject.active property.
    /// </summary>
    public static bool GetActive(this GameObject target)
    {
        // Uses activeInHierarchy, so this is false under an inactive parent even when the object's
        // own flag is set.
        return target.activeInHierarchy;
    }

}
