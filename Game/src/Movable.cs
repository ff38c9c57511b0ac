/*
 * Moves a character along waypoints in the x-z plane and reacts when it touches treasure, enemies
 * or the goal. SetWaypoints fills the queue and turns on the run animation. The next Update
 * cancels any running walk, hands that queue to a new MoveToTarget coroutine and replaces the
 * field with an empty queue. MoveToTarget visits each point in turn at moveSpeed and then calls
 * Stop, which clears the run flag, settles on the last destination and resets DungeonMgr's
 * overlays. Trigger contacts push the touched object away and pass it to DungeonMgr.
 */
using System.Collections.Generic;
using UnityEngine;
using System.Collections;

public class Movable : MonoBehaviour
{
    [HideInInspector]
    public Animator anim;

    /// <summary>
    /// Waypoint currently aimed at, in world space; Stop reuses it so an interrupted walk still
    /// ends on that point.
    /// </summary>
    private Vector3 currentDest;
    private const float PUSHDIST = 0.7f;

    public float moveSpeed = 5f;

    [HideInInspector]
    public Queue<Vector2> waypoints = new Queue<Vector2>();


    /// <summary>
    /// The one running movement coroutine, kept so a new path or Stop can cancel it before starting
    /// another.
    /// </summary>
    private IEnumerator moveEnumerator;

    void Start()
    {
        anim = GetComponent<Animator>();
    }

    void Update()
    {
        if (waypoints.Count > 0)
        {
            if (moveEnumerator != null)
                StopCoroutine(moveEnumerator);

            moveEnumerator = MoveToTarget(waypoints);

            StartCoroutine(moveEnumerator);
            // Replacing the queue, not clearing it, leaves the coroutine's own queue intact and
            // keeps this block from restarting next frame.
            waypoints = new Queue<Vector2>();
        }
    }


    IEnumerator MoveToTarget(Queue<Vector2> wps)
    {
        foreach (var v2 in wps) {
            // Waypoint x,y map to world x,z; height stays the character's own, so LookAt only
            // turns about the vertical axis.
            currentDest = new Vector3(v2.x, transform.position.y, v2.y);
            transform.LookAt(currentDest);
            // With moveSpeed 5 at 60 fps the step is about 0.083; MoveTowards never overshoots, so
            // the loop ends once within 0.1.
            while ((currentDest - transform.position).magnitude > 0.1f)
            {
                float step = moveSpeed * Time.deltaTime;
                transform.position = Vector3.MoveTowards(transform.position, currentDest, step);

                yield return null;
            }
        }

        Stop();
        
    }

    IEnumerator MoveNext(Vector3 dest)
    {
        while ((dest - transform.position).magnitude > 0.1f)
        {
            float step = moveSpeed * Time.deltaTime;
            transform.position = Vector3.MoveTowards(transform.position, dest, step);

            yield return null;
        }
    }

    void Stop()
    {
        if(moveEnumerator != null)
            StopCoroutine(moveEnumerator);
        // Finishing the step toward currentDest makes an enemy or goal contact mid-step still land
        // on that waypoint.
        moveEnumerator = MoveNext(currentDest);
        StartCoroutine(moveEnumerator);
        anim.SetBool("run", false);
        DungeonMgr.instance.ResetAllOverlay();

    }

    public void SetWaypoints(List<Vector2> points)
    {
        waypoints = new Queue<Vector2>(points);
        anim.SetBool("run", true);
    }

    void OnTriggerEnter(Collider col)
    {
        if(col.gameObject.tag == "Treasure")
        {
            DungeonMgr.instance.currentMap.RemoveTreasure(new Vector2(col.gameObject.transform.position.x, col.gameObject.transform.position.z));
            // Disabling the collider keeps the pushed object from triggering again.
            col.enabled = false;
            SoundMgr.instance.PlaySE("microwave",0.1f);
            col.gameObject.transform.position = PushedObjectPlace(col.gameObject.transform.position);
            col.gameObject.transform.LookAt(gameObject.transform);

            DungeonMgr.instance.TouchTreasure(col.gameObject);
        }
        else if (col.gameObject.tag == "Enemy")
        {
            // Taken before the push, so Encount gets where the enemy stood.
            var enemypos = new Vector2(col.gameObject.transform.position.x, col.gameObject.transform.position.z);
            col.enabled = false;
            Stop();
            col.gameObject.transform.position = PushedObjectPlace(col.gameObject.transform.position);
            col.gameObject.transform.LookAt(gameObject.transform);

            DungeonMgr.instance.Encount(col.gameObject, enemypos);
        }

        else if (col.gameObject.tag == "goal")
        {
            Stop();
            DungeonMgr.instance.NextDepth(null);
        }

    }
    /// <summary>
    /// Moves a touched object PUSHDIST farther along the character's facing, judged from its yaw in
    /// 90-degree bands centred on the four directions; at yaw 90 an object at x=3 ends at x=3.7.
    /// </summary>
    private Vector3 PushedObjectPlace(Vector3 target)
    {
        // Adding 45 centres the bands; yaw 300 gives 345, which is at least 270, so the object
        // moves toward −x.
        float yaw = (transform.eulerAngles.y + 45) % 360;
        if (yaw >= 270)
            return new Vector3(target.x - PUSHDIST, target.y, target.z);
        else if (yaw >= 180)
            return new Vector3(target.x, target.y, target.z - PUSHDIST);
        else if (yaw >= 90)
            return new Vector3(target.x + PUSHDIST, target.y, target.z);
        else
            return new Vector3(target.x, target.y, target.z + PUSHDIST);
    }

}
