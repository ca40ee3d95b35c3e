/*
 * Slides the object along its parent's x axis at m_Speed units per second, scaled by frame time.
 */
using UnityEngine;

public class testPref : MonoBehaviour
{
    public Transform t;
    public float m_Speed = 1f;

    void Start()
    {
        t = transform;
    }

    void Update()
    {
        t.localPosition += Vector3.right * Time.deltaTime * m_Speed;
    }
}
