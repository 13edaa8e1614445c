using UnityEngine;

/// <summary>
/// Locks or frees the cursor while the drone is driven on a planet.
/// </summary>
public class LockMouse : MonoBehaviour {

    public void LockCursor(bool lockCursor) {
        Screen.lockCursor = lockCursor;
    }
}
