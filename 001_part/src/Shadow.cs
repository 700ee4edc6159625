/*
 * Projects a shadow onto the ground under its parent each frame. The shadow detaches from the
 * parent at Start, remembers it, tilts to the ground's slope and shrinks with height, and destroys
 * itself once the parent is gone.
 */
using UnityEngine;

[System.Serializable]
public class Shadow : MonoBehaviour
{
    public Transform Parent;
    public Transform RotatingObject;
    public float DistanceFromGround = 0.1f;
    public LayerMask GroundMask;
    private Vector3 defaultSize;

    public void Start()
    {
        Parent = transform.parent;
        // Unparenting keeps the shadow from inheriting the parent's movement and rotation; its
        // position is instead driven by the raycast.
        transform.parent = null;
        defaultSize = transform.localScale;
    }

    public void Update()
    {
        if (Parent != null)
        {
            RaycastHit hit = new RaycastHit();
            if (Physics.Raycast(Parent.position, -Vector3.up, out hit, Mathf.Infinity, GroundMask))
            {
                transform.position = hit.point;
                transform.position = new Vector3
                    (transform.position.x, transform.position.y + DistanceFromGround, transform.position.z);
                if (RotatingObject)
                {
                    transform.rotation = Quaternion.FromToRotation(Vector3.up, hit.normal);
                    // Turns the slope-aligned shadow about its up axis by the yaw difference, so
                    // it also faces RotatingObject's heading.
                    transform.Rotate(Vector3.up * (RotatingObject.eulerAngles.y - transform.eulerAngles.y));
                }
                else
                transform.rotation = Quaternion.FromToRotation(Vector3.up, hit.normal);
                // Mathf.Lerp clamps t to 0..1: at 0 units below, the scale is 1x; at 5 units,
                // 0.75x; at 10 or more, 0.5x the default size.
                transform.localScale = defaultSize * Mathf.Lerp(1.0f, 0.5f, hit.distance / 10.0f);
            }
        }
        else
        Destroy(gameObject);
    }
}
