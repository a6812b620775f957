/*
 * Keeps the camera at its starting position offset from the target, moving with it every frame.
 */
using UnityEngine;

public class FollowCamera : MonoBehaviour
{
    public Transform target;
    private Vector3 standardPos;

    void Start()
    {
        standardPos = transform.position;
    }

    void Update()
    {
        transform.position = target.position + standardPos;
    }
}
