using UnityEngine;

/// <summary>
/// Main menu; its screen is not part of these scripts. usePayment tells the menus to ask the billing
/// service.
/// </summary>
public class MainUI : MonoBehaviour
{
    public static bool usePayment = true;
}
