/*
 * A component with a static App.ins field for reaching a shared instance.
 */
using UnityEngine;

public class App : MonoBehaviour
{
    public static App ins;
}
