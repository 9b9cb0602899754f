/*
 * A sliding door powered by a source device. E toggles whether it is open, and RefreshState shows
 * green when state is true, or red when it is false, which also forces it closed.
 */
using UnityEngine;

public class ScriptInteractDoor : ScriptDevice
{
    private float time;
    private Transform doorL;
    private Transform doorR;
    public Material mRed;
    public Material mGreen;
    private bool open;

    void Awake()
    {
        doorL = this.transform.Find("ObjDoorLeft");
        doorR = this.transform.Find("ObjDoorRight");
    }

    protected override void Update()
    {
        base.Update();

        // A bool's GetHashCode is 1 for true and 0 for false, so time eases toward 1 when open and
        // 0 when closed, closing about deltaTime of the remaining gap each frame; the two halves
        // slide to plus and minus time on local x.
        time += (open.GetHashCode() - time) * Time.deltaTime;
        doorL.localPosition = new Vector3(time, 0.000f, 0.000f);
        doorR.localPosition = new Vector3(-time, 0.000f, 0.000f);
    }

    public override bool CanInteract()
    {
        return state;
    }

    public override bool CanRepair()
    {
        return false;
    }

    protected override void Interact()
    {
        open = !open;
    }

    protected override void RefreshState()
    {
        if (state)
        {
            doorL.GetComponent<MeshRenderer>().material = mGreen;
            doorR.GetComponent<MeshRenderer>().material = mGreen;
        }
        else
        {
            doorL.GetComponent<MeshRenderer>().material = mRed;
            doorR.GetComponent<MeshRenderer>().material = mRed;
            open = false;
        }
    }
}
