/*
 * Scrolls a ring of equal-length parts at the car-relative speed, and any part passing bottom is
 * moved ahead of the others.
 */
using UnityEngine;

public class H_RepeatMoveObject : H_MovableObject
{
    public Transform[] parts;
    public float partLong;
    public int index;
    float deltaMove;
    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {
        deltaMove = getDeltaMove();
        for (int i = 0; i < parts.Length; i++)
        {
            move(parts[i], deltaMove);
        }
        if (isMoveOver(parts[index]))
        {
            // The passed part is placed partLong ahead of the part before it; with 3 parts and
            // index 0, part 0 goes after part 2 and index becomes 1.
            int preIndex = (index - 1 + parts.Length) % parts.Length;
            parts[index].position = parts[preIndex].position + Vector3.forward * partLong;
            index = (index + 1) % parts.Length;
        }
    }
}
