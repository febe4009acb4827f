/*
 * A component that holds a reference to an Actor.
 */
using UnityEngine;

public class UiMarkCtrl : MonoBehaviour
{
    public Actor actor;
}
