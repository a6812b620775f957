/*
 * Toggles a UI panel through the animator's ToggleUI trigger; Start replaces any
 * Inspector-assigned animator with the one on this object.
 */
using UnityEngine;

public class HideUI : MonoBehaviour
{
    private float location;
    private float location2;
    public GameObject upArrow;
    public GameObject downArrow;
    public Animator animator;

    void Start()
    {
        animator = GetComponent<Animator>();
    }

    void Update()
    {

    }

    public void HidePanel()
    {
        animator.SetTrigger("ToggleUI");
    }
}
