using UnityEngine;
using UnityEngine.AI;

public class DestinationForNavmesh : MonoBehaviour
{
    public GameObject destinationPoint;
    // Start is called before the first frame update
    void Start()
    {
       // Needs a NavMeshAgent on this object. The target's position is read once, so later moves
       // of the target are not followed.
       gameObject.GetComponent<NavMeshAgent>().SetDestination(destinationPoint.transform.position);
    }
}
