/*
 * Forwards the screen position of each left mouse button press to GameManager.Instance.Touch.
 */
using UnityEngine;

public class TouchManager : MonoBehaviour
{
    protected void HandleTouch(Vector3 pos)
    {
        GameManager.Instance.Touch(pos);
    }

    private void Update()
    {
        if (Input.GetMouseButtonDown(0))
        {
            this.HandleTouch(Input.mousePosition);
        }
    }
}
