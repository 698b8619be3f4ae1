/*
 * Base UI panel whose UpdateUI override does nothing.
 */
using UnityEngine;

public class UIMainMenu : UIBase
{
    public override void UpdateUI()
    {
    }
}
