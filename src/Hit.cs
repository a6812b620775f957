/*
 * Holds the text of a floating hit number that Health colors and fills.
 */
using UnityEngine;
using UnityEngine.UI;

public class Hit : MonoBehaviour
{
    public Text text;

    public void SetText(string text)
    {
        this.text.text = text;
    }
}
