/*
 * Shows one of the first three child objects under the player's hand, picked by index, or none;
 * Start caches them and hides all.
 */
using UnityEngine;

public class ScriptHeldItem : MonoBehaviour
{
    private Transform[] children = new Transform[3];

    // Start is called before the first frame update
    void Start()
    {
        for (int i = 0; i < children.Length; i++)
        {
            children[i] = transform.GetChild(i);
        }

        // No child index equals -1, so every item starts hidden.
        SelectItem(-1);
    }

    public void SelectItem(int itemID)
    {
        for(int i = 0; i < children.Length; i++)
        {
            transform.GetChild(i).gameObject.SetActive(i == itemID);
        }
    }
}
