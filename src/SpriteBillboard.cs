/*
 * After each frame's updates, turns this object so it faces the same way as the main camera.
 */
using UnityEngine;

public class SpriteBillboard : MonoBehaviour
{
    void LateUpdate()
    {
        transform.rotation = Quaternion.LookRotation(Camera.main.transform.forward);
    }
}
