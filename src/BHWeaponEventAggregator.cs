/*
 * Gathers static UnityEvents for weapon shots, zoom, reload, weapon choice, ammo text and ammo
 * image, plus a static game State. Because the fields are static, any script can listen or invoke
 * without a reference to this object. SwichState stores a new state and notifies stateEvent
 * listeners. The component registers itself as instance, hooks weaponShotEvent while it exists,
 * and resets state to normal in Start.
 */
using UnityEngine;
using UnityEngine.Events;

public class WeaponEventBool : UnityEvent<bool> { }

public class StateEvents : UnityEvent<BHWeaponEventAggregator.State> { }
public class ChooseWeaponEvent : UnityEvent <int>{ }
public class AmmoWeaponEvent : UnityEvent<string> { }
public class AmmoImageEvent : UnityEvent<int> { }

public class BHWeaponEventAggregator : MonoBehaviour
{
    public static WeaponEventBool weaponShotEvent = new WeaponEventBool();
    public static WeaponEventBool weaponZoomEvent = new WeaponEventBool();
    public static WeaponEventBool weaponReloadEvent = new WeaponEventBool();
    public static ChooseWeaponEvent chooseWeaponEvent = new ChooseWeaponEvent();
    public static AmmoWeaponEvent ammoWeaponEvent = new AmmoWeaponEvent();
    public static AmmoImageEvent ammoImageEvent = new AmmoImageEvent();
    public static StateEvents stateEvent = new StateEvents();

    public static BHWeaponEventAggregator instance;
    /// <summary>
    /// Being static, state keeps its value across scene loads. Start sets it back to normal without
    /// raising stateEvent.
    /// </summary>
    public static State state;

    public enum State
    {
        normal,
        action,
        addToBackpack,
        freeBackpack,
        death,
    }

    private void Awake()
    {
        instance = this;
        // Static events outlive this object, so the listener added here is removed in OnDestroy.
        weaponShotEvent.AddListener(OnUnitDied);

    }

    private void OnDestroy()
    {
        weaponShotEvent.RemoveListener(OnUnitDied);
    }

    private void Start()
    {
        state = State.normal;
    }

    public static void SwichState(State s)
    {

        state = s;
        // Listeners are notified even when the new state equals the old one.
        stateEvent.Invoke(state);
    }

    void OnUnitDied(bool unit)
    {

    }
}
