/*
 * Holds one global mouse-capture flag; each assignment hides and locks the cursor when true, or
 * shows and unlocks it when false.
 */
using UnityEngine;

public static class MouseLock
{
    static bool mouseLocked = false;

    public static bool MouseLocked
    {
        get
        {
            return mouseLocked;
        }
        set
        {
            mouseLocked = value;
            Cursor.visible = !value;
            if (Cursor.visible)
                Cursor.lockState = CursorLockMode.None;
            else
                Cursor.lockState = CursorLockMode.Locked;
        }
    }
}
