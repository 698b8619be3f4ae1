/// <summary>
/// Values chosen at first login, kept until sent.
/// </summary>
public class FirstData
{
	public string UUID;

	///<summary> 닉네임 </summary>
	public string nickName;

	public int lrigAtt;
	public int lrigIdx;
	public int cardIdx;
	public int cardSkillIdx;

	///<summary> 튜토리얼 타입 </summary>
	public TUTORIAL_TYPE proTutorialType = TUTORIAL_TYPE.CONVERSATION_SCENE;

	/// <summary>
	/// Name of the tutorial to start by default.
	/// </summary>
	public string proTutorial = "Tutorial_A";
}
