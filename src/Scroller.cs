/*
 * Moves the object upward from its start position at scrollSpeed and jumps back every tileSizeZ
 * units, looping forever.
 */
using UnityEngine;

public class Scroller : MonoBehaviour
{
    private Vector3 startPosition;

    public float scrollSpeed;
    public float tileSizeZ = 1.0f;

    void Start()
    {
        startPosition = transform.position;
    }

    void Update()
    {
        // Repeat wraps into [0, tileSizeZ); e.g. speed 0.5 with size 1 snaps back every 2 s.
        float newPosition = Mathf.Repeat(Time.time * scrollSpeed, tileSizeZ);
        transform.position = startPosition + Vector3.up * newPosition;
    }

}
