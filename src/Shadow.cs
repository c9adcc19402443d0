/*
 * Pooled marker that keeps itself at ground height below its own x position, with z set to 0; its
 * pool hooks do nothing.
 */
using UnityEngine;

public class Shadow : MonoBehaviour, IPoolItem {

    public Vector3 groundPosition;
    public Vector3 originPosition = Vector3.zero;

    float time;

    public virtual void AwakePoolItem()
    {

    }

    public virtual void StartPoolItem()
    {

    }

	void Update () {
        time += Time.deltaTime;
        // time is never reset, so once 0.2 seconds have passed the ground is raycast on every
        // frame: straight down from 10 units above, up to 100 units, against layer 11 only.
        if (time >= 0.2f)
        {
            rayToGround();
        }

        // Only the y value of groundPosition is used here; x stays the object's own.
        transform.position = new Vector3(transform.position.x, groundPosition.y, 0);
	}

    void rayToGround()
    {
        RaycastHit2D hit = Physics2D.Raycast(new Vector2(transform.position.x, transform.position.y + 10), -Vector2.up, 100, (1 << 11));
        if (hit.collider != null)
        {
            groundPosition = new Vector3(originPosition.x, hit.point.y, 0);
        }
    }
}
