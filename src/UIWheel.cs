using UnityEngine;

/// <summary>
/// Rotates one wheel graphic so a different section faces the player.
/// </summary>
public class UIWheel : MonoBehaviour
{
    public GameObject wheel;
    /// <summary>
    /// Uses summons system
    /// </summary>
    public void Summoning()
    {
        // Summoning is at -90 degrees, elements at 0 and weapons at 90, so each mode sits a
        // quarter turn apart.
        wheel.transform.rotation = Quaternion.Euler(0, 0, -90);
    }
    /// <summary>
    /// Uses element system
    /// </summary>
    public void Elements()
    {
        wheel.transform.rotation = Quaternion.Euler(0, 0, 0);
    }

    /// <summary>
    /// Uses weapon system
    /// </summary>
    public void Weapon()
    {
        wheel.transform.rotation = Quaternion.Euler(0, 0, 90);
    }
}
