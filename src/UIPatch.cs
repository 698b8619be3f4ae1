using UnityEngine;

/// <summary>
/// 패치 UI (UITitle.goPatch, the walking cat).
/// Enabling it downloads the bundle list and then every bundle that changed through
/// AssetBundleManager, shows the progress, and posts END_PATCH when all are saved. The list also
/// stays in AssetBundleManager for UnitLoader's later checks. The tables are not loaded yet while
/// it runs, so its texts come from the view.
/// </summary>
public class UIPatch : MonoBehaviour
{
	public UILabel labelState;
	public UISlider sliderProgress;

	public string checkMessage;					///< while the list is read and compared
	public string progressFormat = "{0}/{1}";	///< {0} downloaded, {1} to download
	public string error;
	public string errorDesc;

	void OnEnable()
	{
		AssetBundleManager mng = AssetBundleManager.Instance;
		mng.OnDownloadBundleInfoFileError = _OnListError;
		mng.OnDownloadBundleInfoFileCompleted = _OnListCompleted;
		mng.OnDownloadListProgress = _OnProgress;
		mng.OnDownloadAssetBundleError = _OnDownloadError;
		mng.OnDownloadAssetBundlesCompleted = _OnDownloadCompleted;

		_SetState(checkMessage, 0f);

		// The bundles start downloading as soon as the list is compared.
		mng.StartDownloadBundleInfoFile(true);
	}

	void _SetState(string msg, float progress)
	{
		labelState.text = msg;
		sliderProgress.value = progress;
	}

	void _OnListCompleted(int total)
	{
		_SetState(string.Format(progressFormat, 0, total), 0f);
	}

	void _OnProgress(int downloaded)
	{
		int total = AssetBundleManager.Instance.TotalBundle;
		// Nothing to download counts as done.
		_SetState(string.Format(progressFormat, downloaded, total), total > 0 ? (float)downloaded / total : 1f);
	}

	void _OnDownloadCompleted()
	{
		sliderProgress.value = 1f;

		UINotificationCenter.Instance.PostNotification(NOTIFICATION.END_PATCH);
		NGUITools.SetActive(gameObject, false);
	}

	void _OnListError()
	{
		_Stop(_FnRetryList);
	}

	void _OnDownloadError()
	{
		_Stop(_FnRetryDownload);
	}

	/// <summary>
	/// After an error the manager stops until the player retries.
	/// </summary>
	void _Stop(fnMessageBoxReturn fnRetry)
	{
		UIManager.Instance.Message(error, errorDesc, MSG_BOX_TYPE.OK, fnRetry);
	}

	void _FnRetryList(MSG_BOX_RETURN ret)
	{
		_SetState(checkMessage, 0f);
		AssetBundleManager.Instance.StartDownloadBundleInfoFile(true);
	}

	/// <summary>
	/// The failed bundle is still first in the manager's queue, so the download goes on from it.
	/// </summary>
	void _FnRetryDownload(MSG_BOX_RETURN ret)
	{
		AssetBundleManager.Instance.StartDownloadAssetBundleFile();
	}
}
