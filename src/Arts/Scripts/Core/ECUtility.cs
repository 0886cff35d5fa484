using System;
using System.Text;
using UnityEngine;

public static class ECUtility
{
    static readonly DateTime s_epoch = new DateTime(1970, 1, 1, 0, 0, 0, DateTimeKind.Utc);

    // the layers a downward ray finds the ground on
    public static int supportplaneraycastmask = -1;

    const float RayLength = 1000f;

    // wall-clock seconds, counting on while the process is paused
    public static double GetTime()
    {
        return (DateTime.UtcNow - s_epoch).TotalSeconds;
    }

    public static float GetSupportPlaneHeight(Vector3 pos)
    {
        return GetSupportPlaneHeight(pos, pos.y);
    }

    // the height of the ground under pos, or defHeight where there is none
    public static float GetSupportPlaneHeight(Vector3 pos, float defHeight)
    {
        RaycastHit hit;
        if (Physics.Raycast(pos, Vector3.down, out hit, RayLength, supportplaneraycastmask))
        {
            return hit.point.y;
        }
        return defHeight;
    }

    // a horizontal direction as 16 bits of angle
    public static ushort CompressDirH2(float x, float z)
    {
        double angle = Math.Atan2(z, x);
        if (angle < 0)
        {
            angle += 2 * Math.PI;
        }
        return (ushort)((int)Math.Round(angle / (2 * Math.PI) * 65536.0) & 0xffff);
    }

    // fixed point with 8 fraction bits
    public static int FLOATTOFIX8(float v)
    {
        return (int)Math.Round(v * 256f);
    }

    // a Lua (UTF-8) string as UTF-16LE bytes
    public static byte[] Utf8ToUnicode(string text)
    {
        return Encoding.Unicode.GetBytes(text ?? string.Empty);
    }

    public static string UnicodeToUtf8(byte[] bytes)
    {
        return bytes == null ? string.Empty : Encoding.Unicode.GetString(bytes);
    }

    // the way start to end is free when nothing lies across it; reached is where it is blocked, else end
    public static bool CheckLinePointAvailable(Vector3 start, Vector3 end, ref Vector3 reached)
    {
        RaycastHit hit;
        if (Blocked(start, end, out hit))
        {
            reached = hit.point;
            return false;
        }
        reached = end;
        return true;
    }

    // the arc from first over second to third is free when both of its legs are
    public static bool CheckArcPointAvailable(Vector3 first, Vector3 second, Vector3 third)
    {
        RaycastHit hit;
        return !Blocked(first, second, out hit) && !Blocked(second, third, out hit);
    }

    static bool Blocked(Vector3 from, Vector3 to, out RaycastHit hit)
    {
        Vector3 d = to - from;
        return Physics.Raycast(from, d.normalized, out hit, d.magnitude);
    }
}
