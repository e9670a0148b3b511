/*
 * Keeps the camera at the same offset from the littleman object that it had when the scene
 * started.
 */
using UnityEngine;

public class camerafollow : MonoBehaviour
{

    public GameObject littleman;
    private Vector3 offset;


    void Start()
    {
        offset = transform.position - littleman.transform.position;
    }

    // Update is called once per frame
    void Update()
    {
        transform.position = littleman.transform.position + offset;
    }
}
