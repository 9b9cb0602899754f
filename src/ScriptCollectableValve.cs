using UnityEngine;

/// <summary>
/// Adds no behaviour of its own; both overrides only call the base.
/// </summary>
public class ScriptCollectableValve : ScriptCollectable
{
    // Start is called before the first frame update
    protected override void Start()
    {
        base.Start();
    }

    // Update is called once per frame
    protected override void Update()
    {
        base.Update();
    }
}
