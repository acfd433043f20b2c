/*
 * Each physics step copies the world rotation of frontTyre onto frontTyreRikhsa, and the rotation
 * of BackTyre onto every BackTyreRikhsa transform, so these tyres follow the driving tyres.
 */
using UnityEngine;

public class RikshaTyreMovement : MonoBehaviour {

    public Transform frontTyre;
    public Transform BackTyre;
    public Transform frontTyreRikhsa;
    public Transform[] BackTyreRikhsa;
    int i;
    private void FixedUpdate()
    {
        
        frontTyreRikhsa.eulerAngles = new Vector3(frontTyre.eulerAngles.x, frontTyre.eulerAngles.y, frontTyre.eulerAngles.z);

        for (i = 0; i < BackTyreRikhsa.Length; i++)
        BackTyreRikhsa[i].eulerAngles =  new Vector3(BackTyre.eulerAngles.x, BackTyre.eulerAngles.y, BackTyre.eulerAngles.z); 

    }
}
