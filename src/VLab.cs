/*
 * Static raycast helpers that return the hit point or hit object of one Physics.Raycast, or
 * Vector3.zero or null on a miss.
 */
using UnityEngine;

public class VLab : MonoBehaviour
{
    public static Vector3 VRay(Vector3 start_v3, Vector3 direction_v3, float distance, LayerMask layer, Color color, float timeRay, string layerName, bool isDraw)
    {
        RaycastHit hit;
        if (Physics.Raycast(start_v3, direction_v3, out hit, distance, layer))
        {
            // Raycast returns the nearest hit in the mask, so if that collider is on another layer
            // the result is zero even when an object on layerName lies further along.
            if(hit.collider.gameObject.layer == LayerMask.NameToLayer(layerName))
                return hit.point;
        }

        return Vector3.zero;
    }

    public static Vector3 VRay(Vector3 start_v3, Vector3 direction_v3, float distance, LayerMask layer, Color color, float timeRay)
    {
        RaycastHit hit;
        if (Physics.Raycast(start_v3, direction_v3, out hit, distance, layer))
        {
            return hit.point;
        }

        return Vector3.zero;
    }

    public static GameObject VRay(Vector3 start_v3, Vector3 direction_v3, float distance, Color color, Color colorTarget, float timeRay)
    {
        RaycastHit hit;
        if (Physics.Raycast(start_v3, direction_v3, out hit, distance))
        {
            return hit.collider.gameObject;
        }

        return null;
    }
}
