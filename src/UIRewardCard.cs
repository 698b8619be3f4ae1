using UnityEngine;

/// <summary>
/// Reward card picture of an SNS reward entry, held by UISNSReward.rewardCard. The code reads
/// nothing from it.
/// </summary>
public class UIRewardCard : MonoBehaviour
{
}
