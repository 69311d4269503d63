using UnityEngine;

public class PurchaseManager : MonoBehaviour
{
    public PurchaseManager()
    {

    }
}
