using UnityEngine;

/// <summary>
/// Root component of a full-screen banner prefab (bundle "prefab_etc", asset "banner_" plus the
/// banner name), which UIBannerScene loads through ResourceMng and parents under itself.
/// </summary>
public class BannerObj : MonoBehaviour
{
}
