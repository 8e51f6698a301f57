/*
 * Plain class, not a component, holding two flags named after the booster and shield items.
 */
using UnityEngine;

public class ItemActive
{
    public bool mBooster;
    public bool mShield;
}
