/*
 * Turns each frame's input into calls on the FPSController beside it and on the gun, inventory and
 * dog singletons. Keys come from KeyboardSettings' default set, and when the game menu exists and
 * is not in play, the player is stopped and no input is read.
 */
using UnityEngine;

/// <summary>
/// Reads the player's input while the game runs: movement axes, the mouse (inverted when set), and
/// the bound keys for sprint, jump, the gun, the weapon cells, the inventory and the dog.
/// </summary>
public class FPSInputController : MonoBehaviour
{
    public bool isInverted;
    FPSController controller;

    void Awake()
    {
        controller = GetComponent<FPSController>();
    }

    void Start()
    {
        isInverted = PlayerPrefsHelper.GetBool("IsInvertedMouse", false);
    }

    static bool Down(KeyType key)
    {
        return Input.GetKeyDown(KeyboardSettings.GetKey(key, KeyboardSettingsType.Default));
    }

    void Update()
    {
        // Movement and look are zeroed rather than left alone, since the controller keeps its last
        // values and would go on moving.
        if (NGameMenu.Instance && NGameMenu.Instance.State != NGameMenu.NGameMenuState.Play)
        {
            controller.direction = Vector3.zero;
            controller.Look(0f, 0f);
            return;
        }

        controller.direction = new Vector3(Input.GetAxis("Horizontal"), 0f, Input.GetAxis("Vertical"));
        controller.running = Input.GetKey(KeyboardSettings.GetKey(KeyType.Sprint, KeyboardSettingsType.Default));
        if (Down(KeyType.Jump))
            controller.Jump();
        // Inversion flips only the vertical mouse axis.
        float lookY = Input.GetAxis("Mouse Y");
        controller.Look(Input.GetAxis("Mouse X"), isInverted ? -lookY : lookY);

        // Shoot, aim and reload act only with a gun in hand; the weapon cell, inventory and dog
        // keys do not depend on it.
        Weapon gun = GunHanddle.instance ? GunHanddle.instance.CurrentGun : null;
        if (gun)
        {
            if (Down(KeyType.Shoot))
                gun.OnShot();
            if (Down(KeyType.Aim))
                gun.Zoom();
            if (Down(KeyType.Reload))
                gun.OnReload();
        }
        if (Down(KeyType.FirstWeapon))
            Inventory.Instance.EquipWeapon(0);
        if (Down(KeyType.SecondWeapon))
            Inventory.Instance.EquipWeapon(1);
        if (Down(KeyType.Inventory))
            InventoryInterface.Instance.SwitchInventory();
        if (Down(KeyType.Dog) && BHDogControll.instance)
            BHDogControll.instance.SwichState();
    }
}
