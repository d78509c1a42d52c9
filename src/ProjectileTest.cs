using UnityEngine;

/// <summary>
/// The plane's bomb: while move is set it flies straight to its target marker and stops there.
/// </summary>
public class ProjectileTest : MonoBehaviour
{
    public bool move;
    private float speed = 40f;
    private GameObject target;

    public void settarget(GameObject target)
    {
        this.target = target;
    }

    /// <summary>
    /// Starts the flight from where the bomb is now.
    /// </summary>
    public void reset()
    {
        if (target != null)
        {
            transform.LookAt(target.transform.position);
        }
    }

    void Update()
    {
        if (!move || target == null)
        {
            return;
        }
        float left = Vector3.Distance(transform.position, target.transform.position);
        float step = speed * Time.deltaTime;
        if (step >= left)
        {
            transform.position = target.transform.position;
            move = false;
        }
        else
        {
            transform.position += (target.transform.position - transform.position) * (step / left);
        }
    }
}
