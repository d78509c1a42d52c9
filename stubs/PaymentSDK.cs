// Stand-in for the payment SDK (a billing service): every charge is printed and answered unpaid, so
// nothing is credited or unlocked.
using UnityEngine;

public class PaymentSDK
{
    public static PaymentSDK getInstance { get; } = new PaymentSDK();

    /// <summary>Asks for charge number id; the answer is always unpaid (false).</summary>
    public bool doCharge(int id)
    {
        Debug.Log("PaymentSDK: charge " + id + " unpaid");
        return false;
    }
}
