/*
 * Subclasses Prop_MaterialManager with an empty Awake override, so the base Awake never runs.
 */
using UnityEngine;

public class PropMaterialManagerPlus : Prop_MaterialManager
{
    protected override void Awake()
    {
    }
}
