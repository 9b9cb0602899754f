using UnityEngine;

/// <summary>
/// Forwards a click on a world-space button to UI, using its child TextMesh text as the key.
/// </summary>
public class ScriptUIButton : MonoBehaviour
{
    public TextMesh textMesh;

    // Use this for initialization
    void Awake()
    {
        textMesh = this.GetComponentInChildren<TextMesh>();
        // If this logs, textMesh stays null and OnMouseUp will throw on click.
        if (!textMesh)
        {
            Debug.LogError("Missing component: TextMesh on button");
        }
    }

    // Update is called once per frame
    void Update()
    {

    }

    void OnMouseUp()
    {
        // Renaming the visible label changes what UI receives.
        UI.ButtonPress(this.textMesh.text);
    }
}
