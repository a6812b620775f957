using UnityEngine;

/// <summary>
/// Forces a fixed world rotation each frame, overriding any rotation inherited from the parent.
/// </summary>
public class UItoCamera : MonoBehaviour
{
    public Vector3 rotation;
    
    // Update is called once per frame
    void Update()
    {
        transform.rotation = Quaternion.Euler(rotation);
    }
}
