/*
 * Moves its object every frame to the mouse position, converted to world space through the
 * assigned camera and flattened onto the 2D plane.
 */
using UnityEngine;

public class AimFollowMouse : MonoBehaviour
{
    private Vector3 MousePos;
    [SerializeField]
    private Camera cvCam;
    // Update is called once per frame
    void Update()
    {
        MousePos = cvCam.ScreenToWorldPoint(Input.mousePosition); //Change Screen Position to World Position
        MousePos.z = 0; //Because it's the 2D game, so we need to keep zoperation be zero value
        transform.position = MousePos;
    }
}
