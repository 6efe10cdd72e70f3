/*
 * A named parameterless UnityEvent type that is invoked and listened to the same way as
 * UnityEvent.
 */
using UnityEngine;
using UnityEngine.Events;

public class StateEvent :UnityEvent{

}
