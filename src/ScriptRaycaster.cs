/*
 * Each frame casts a ray up to 3 units from the centre of the main camera's view, then calls
 * SetAsSelected on any collectable, device or ladder component of the object hit.
 */
using UnityEngine;

public class ScriptRaycaster : MonoBehaviour
{
    // Start is called before the first frame update
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {
        Vector3 point = new Vector3(Screen.width / 2, Screen.height / 2, 0.75f);
        RaycastHit hit;

        if (Physics.Raycast(Camera.main.ScreenPointToRay(point), out hit, 3.0f))
        {
            // The three component checks are independent, so one object can be selected in several
            // roles.
            ScriptCollectable collectable = hit.transform.gameObject.GetComponent<ScriptCollectable>();
            if(collectable != null)
            {
                collectable.SetAsSelected();
            }

            ScriptDevice device = hit.transform.gameObject.GetComponent<ScriptDevice>();
            if (device != null)
            {
                // Devices are selected only while they can be used or repaired.
                if (device.CanInteract() || device.CanRepair())
                {
                    device.SetAsSelected();
                }
            }

            ScriptLadderLevel ladder = hit.transform.gameObject.GetComponent<ScriptLadderLevel>();
            if(ladder != null)
            {
                ladder.SetAsSelected();
            }
        }
    }
}
