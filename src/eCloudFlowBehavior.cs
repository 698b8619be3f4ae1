/// <summary>
/// Two-member enum; SwitchLeftRight is 0 and FlowTheSameWay is 1.
/// </summary>
public enum eCloudFlowBehavior
{
    SwitchLeftRight = 0,
    FlowTheSameWay,
}
