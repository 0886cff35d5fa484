/*
 * Moves the object straight toward the destination at speed per second and turns it to face the
 * destination; OnParamReady runs a zero-length step so it faces the target at once.
 */
using UnityEngine;

public class LinearMotor : Motor {
    protected override void OnParamReady() {
        OnMove(0);
    }

    protected override bool OnMove(float dt) {
        Vector3 pos = GetDestPos();

        Vector3 dir = pos - transform.position;
        float dist = dir.magnitude;

        float speedTmp = dt * speed;

        bool finished = false;
        // Example: dist 1, speed 3, dt 0.3 gives 0.1 < 0.2, so this is the last step, yet the full
        // step is still applied.
        if (dist - speedTmp < tolerance) {
            finished = true;
        }

        transform.position += dir.normalized * speed * dt;

        Vector3 up = Vector3.up;
        // Builds an up vector perpendicular to dir, in the plane of world up, for LookAt.
        if (up != dir) {
            Vector3 left = Vector3.Cross(up, dir);
            up = Vector3.Cross(dir, left);
        }
        transform.LookAt(pos, up);
        return !finished;
    }
}
