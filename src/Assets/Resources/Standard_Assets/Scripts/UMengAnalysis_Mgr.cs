using UnityEngine;

public class UMengAnalysis_Mgr
{
}

/// <summary>
/// Start and Update are empty, so attaching this component does nothing.
/// </summary>
public class NewBehaviourScript : MonoBehaviour
{
    // Use this for initialization
    private void Start()
    {
    }

    // Update is called once per frame
    private void Update()
    {
    }
}
