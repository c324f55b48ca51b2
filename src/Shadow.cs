/*
 * Keeps a shadow under the ball: detached at Start, it follows the ball's x and z just above the
 * floor and shrinks as the ball rises.
 */
using UnityEngine;

public class Shadow : MonoBehaviour
{
    public Transform trsfFloor;
    public Transform trsfBall;
    private Transform trsfCur;

    private Vector3 vPosition;

    private float fFloorHeight;

    private Vector3 vInitScale;
    private Vector3 vCurScale;
    private float fHeidghtDst;



    void Start()
    {
        fFloorHeight = trsfFloor.position.y;
        trsfCur = transform;
        transform.parent = null;
        vInitScale = trsfCur.localScale;
    }

    void LateUpdate()
    {
        vPosition = trsfBall.position;
        fHeidghtDst = vPosition.y - fFloorHeight;
        vPosition.y = fFloorHeight + 0.01f;
        trsfCur.position = vPosition;
        // The shrink factor is clamped to 0 to 0.4: height 0.34 keeps full size, and 1.7 gives
        // 0.4, or 60% of the start scale.
        vCurScale = Vector3.Lerp(vInitScale, Vector3.zero, Mathf.Clamp(0.1f * ((fHeidghtDst) / 0.34f - 1), 0, 0.4f));
        trsfCur.localScale = vCurScale;
    }
}
