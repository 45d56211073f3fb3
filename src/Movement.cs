/*
 * Gives per-frame vectors toward a target. MoveAtSpeed returns the direction times speed times
 * Time.deltaTime. The force variants subtract the current velocity from that step, the last one
 * first scaling the step by mass.
 */
using UnityEngine;

public static class Movement
{
    public static Vector3 MoveAtSpeed(Vector3 begin,Vector3 end, float speed)
    {
        return (end - begin).normalized * speed * Time.deltaTime;
    }

    public static Vector3 MoveByForce(Vector3 begin, Vector3 end, float speed,Vector3 currSpeed)
    {
        return (end - begin).normalized * speed * Time.deltaTime - currSpeed;
    }

    public static Vector3 MoveByMassForce(Vector3 begin, Vector3 end, float speed, Vector3 currSpeed, float mass)
    {
        return (end - begin).normalized * speed * Time.deltaTime * mass - currSpeed;
    }
}
