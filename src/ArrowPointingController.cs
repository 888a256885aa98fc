using UnityEngine;

public class ArrowPointingController : MonoBehaviour
{
    
    /// <summary>
    /// Read in Awake; PlayAllPressed plays the page's sound through it.
    /// </summary>
    private SAMaster master;

    public ArrowCommands ArrowC;

    private void Awake()
    {
       
        master = GetComponent<SAMaster>();
    }

    public void PlayAllPressed ()
    {
        master.PlayMedia();
    }

}
