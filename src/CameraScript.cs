/*
 * Moves the camera every frame from input: the scroll wheel changes its height, the arrow keys
 * shift it sideways, and holding the left mouse button pans it. Both the arrow and drag steps are
 * scaled by the camera's height.
 */
using UnityEngine;

public class CameraScript : MonoBehaviour
{
    // Sensitivity
    public float ScrollSensitivity;
    public float DragSensitivity;
    public float ArrowSensitivity;
    // Drag origin and arrow offset
    private Vector3 DragOrigin;
    private Vector3 ArrowOffset;

    private void Update()
    {

        Vector3 pos = transform.position;

        // Camera Zoom
        pos.y = Mathf.Max(pos.y - Input.mouseScrollDelta.y * ScrollSensitivity * Time.deltaTime, 1);

        // Arrow Directions

        if (Input.GetKey(KeyCode.LeftArrow)) // Left
        {
            // The step uses the height from before this frame's zoom. For example, sensitivity 2
            // at height 20 moves the camera 4 units each frame the key is held.
            ArrowOffset.x = -ArrowSensitivity * transform.position.y / 10;
        }

        else if(Input.GetKey(KeyCode.RightArrow)) // Right
        {
            ArrowOffset.x = ArrowSensitivity * transform.position.y / 10;
        }

        else { ArrowOffset.x = 0; }

        if (Input.GetKey(KeyCode.UpArrow)) // Up
        {
            ArrowOffset.z = ArrowSensitivity * transform.position.y / 10;
        }

        else if (Input.GetKey(KeyCode.DownArrow)) // Down
        {
            ArrowOffset.z = -ArrowSensitivity * transform.position.y / 10;
        }

        else { ArrowOffset.z = 0; }

        transform.position = pos + ArrowOffset;

        // Drag
        if (Input.GetMouseButtonDown(0))
        {
            DragOrigin = Input.mousePosition;

            // On the press frame only the origin is recorded, so panning starts on the next frame.
            return;
        }

        if (!Input.GetMouseButton(0))
        {
            return;
        }

        // The pixel distance from the press point is converted to viewport fractions, so panning
        // speeds up the further the mouse is held from where it went down.
        Vector3 mouse = Camera.main.ScreenToViewportPoint(Input.mousePosition - DragOrigin);

        Vector3 DragPerMove = new Vector3(mouse.x * -DragSensitivity * pos.y * Time.deltaTime, 0, mouse.y * -DragSensitivity * pos.y * Time.deltaTime);

        transform.Translate(DragPerMove, Space.World);
    }
}
