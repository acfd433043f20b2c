/*
 * Shows seated policemen at a check-in point as objects tagged "Policeman" enter its trigger. Each
 * arrival increments the shared GameConstant.policeCountOnPoint, shows the seat at totalPoliceMen
 * plus that count, and destroys the arriving object. While this component is enabled, other code
 * can hide a seat through the static DisablePoliceMan delegate, using the same 1-based index.
 */
using UnityEngine;
using UnityEngine.UI;
public class CheckInScript : MonoBehaviour
{
 
    public GameObject[] policemen;
    
    public  delegate void disablepoliceman(int index);
    public static disablepoliceman DisablePoliceMan;
    void OnEnable()
    {
        DisablePoliceMan += DeactivatePoliceMan;
    }
    void OnDisable()
    {
        DisablePoliceMan -= DeactivatePoliceMan;
    }
    void Awake()
    {
        // Every seat starts hidden, so only policemen who have arrived are shown.
        for (int i = 0; i < policemen.Length; i++)
        {
            policemen[i].SetActive(false);
        }
    }
    void OnTriggerEnter(Collider other)
    {
        if (other.gameObject.tag.Equals("Policeman"))
        {
            GameConstant.policeCountOnPoint++;
            // Seat numbers continue across stops. With totalPoliceMen 3 and the count now 2, index
            // 5 shows policemen[4].
            ActivatePoliceMan(GameConstant.totalPoliceMen + GameConstant.policeCountOnPoint);
            Destroy(other.gameObject);
            Debug.Log(" sub Total count is :  " + GameConstant.policeCountOnPoint);
        }
    }


    void ActivatePoliceMan(int index)
    {
        // Seats are 1-based, so a seat is shown for an index from 1 to the array length.
        if (index <= policemen.Length)
        {
            policemen[index-1].SetActive(true);
        }
    }

    void DeactivatePoliceMan(int index)
    {
        if (index <= policemen.Length)
        {
            policemen[index-1].SetActive(false);
        }
    }
}
