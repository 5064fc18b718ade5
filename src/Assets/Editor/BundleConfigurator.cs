/*
 * An empty component that runs in edit mode and has no behavior.
 */
using UnityEngine;
using UnityEditor;

[ExecuteInEditMode]
public class BundleConfigurator : MonoBehaviour
{
    public BundleConfigurator() { }
}
