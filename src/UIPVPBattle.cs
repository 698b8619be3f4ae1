/*
 * A screen whose update and disable hooks both do nothing.
 */
using UnityEngine;

public class UIPVPBattle : UIBase
{
    public override void UpdateUI()
    {

    }

    public override void DisableUI()
    {
    }
}
