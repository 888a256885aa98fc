/*
 * Keeps the last clicked sender and receiver MatchDot, sorted by isReceiver.
 */
using UnityEngine;

public class MatchComponent : MonoBehaviour
{
    public GameObject sender, receiver;
    MatchDot senderScript, receiverScript;
    public void DotClicked(MatchDot matchDot)
    {
        if (matchDot.isReceiver)
        {
            // ReceiverPressed checks for an earlier sender before this receiver is stored; the
            // sender branch mirrors it.
            this.ReceiverPressed();
            this.receiverScript = matchDot;
            
        }
        else
        {
            this.senderPressed();
            this.senderScript = matchDot;
        }
    }
    void senderPressed()
    {
        if (receiverScript != null)
        {
        }
    }
    void ReceiverPressed()
    {
        if (senderScript != null)
        {
        }
    }
}
