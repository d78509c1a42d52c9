/*
 * Spins its object 0.5 degrees about local z per frame, so the spin rate depends on frame rate.
 */
using UnityEngine;

public class Che : MonoBehaviour
{
    void Update()
    {
        transform.Rotate(0, 0, 0.5f);
    }
}
