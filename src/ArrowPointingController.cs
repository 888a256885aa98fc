using UnityEngine;

public class ArrowPointingController : MonoBehaviour
{
    
    /// <summary>
    /// Read in Awake, but PlayAllPressed does nothing yet.
    /// </summary>
    private SAMaster master;

    public ArrowCommands ArrowC;

    private void Awake()
    {
       
        master = GetComponent<SAMaster>();
    }

    public void PlayAllPressed ()
    {
        
    }

}
