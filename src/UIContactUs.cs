using UnityEngine;

/// <summary>
/// Contact scene (SCENE_TYPE.UIContactUs). Shows the player's CS code and points its mail button
/// (OPEN_URL in the view, so UIManager hands the URL to Application.OpenURL) at a mail to the
/// support address of GlobalDatas, whose body carries the CS code.
/// </summary>
public class UIContactUs : UIScene
{
	/// <summary>
	/// Used when GlobalDatas leaves csMailFormat empty.
	/// </summary>
	public const string DEFAULT_MAIL_FORMAT = "mailto:{0}?subject={1}&body={2}";

	public UILabel labelDesc;
	public UILabel labelCSCode;
	public UIButtonClick btnMail;

	public override void UpdateUI()
	{
		base.UpdateUI();

		labelDesc.text = UIUtil.GetText(SYSTEM_STRING.CONTACT_US_DESC);
		labelCSCode.text = SelectorData.MyData.CSCode;
		btnMail.m_EventParam = _MailURL();
	}

	/// <summary>
	/// csMailFormat gets {0} the address, {1} the subject and {2} the body, the last two URL-escaped.
	/// The body is contractUSBody and then the CONTACT_US_MAIL_FORMAT text with {0} the CS code.
	/// </summary>
	private string _MailURL()
	{
		GDInstance gd = SelectorData.GD;
		string format = string.IsNullOrEmpty(gd.csMailFormat) ? DEFAULT_MAIL_FORMAT : gd.csMailFormat;
		string body = gd.contractUSBody + "\n" + UIUtil.GetText(SYSTEM_STRING.CONTACT_US_MAIL_FORMAT, SelectorData.MyData.CSCode);

		return string.Format(format, gd.contractUSEMail, _Escape(gd.contractUSSubject), _Escape(body));
	}

	private static string _Escape(string text)
	{
		// EscapeURL writes a space as '+', which a mail URL would keep as a plus sign.
		return WWW.EscapeURL(text ?? string.Empty).Replace("+", "%20");
	}
}
