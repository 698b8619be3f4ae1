/*
 * Base for every request handler. A subclass builds request JSON in Generate, converts the reply
 * in Parse, and applies the reply to client state in an Excute override that first calls the base
 * version. Base Excute stores the parsed reply and returns true on success. On failure it looks
 * the error code up in a table and shows a message box whose callback depends on the row's state.
 * OnReceive then hands the reply code to a one-shot callback, so it relies on Excute having run
 * first.
 */
using UnityEngine;
using System.Collections.Generic;
using System;

public abstract class NetBase : MonoBehaviour 
{
	/// <summary>
	/// Set by Excute and read by subclass overrides and by OnReceive.
	/// </summary>
	protected Repo.ReceiveBase	m_resData;
	public Action<int>			onReceive;

	private static Dictionary<string, int> m_responseTable;

	public abstract string Generate(params object[] param);
	/// <summary>
	/// Must return a concrete ReceiveBase subtype, which subclass Excute overrides cast back with
	/// as.
	/// </summary>
	public abstract Repo.ReceiveBase Parse(string json);

	public abstract bool IsEncrypt { get; }

    public virtual bool Excute(string json)
	{
		// A failed reply still reaches the error handling below, because success is decided by cmd
		// and not by code.
		m_resData = Parse(json);

		if (m_resData.IsSuccess)
			return true;

		// Error rows are keyed by the absolute code, so codes -301 and 301 select the same row.
		var param = SelectorDB.Instance.GetParam<ErrorCode_Data_Param>(Mathf.Abs(m_resData.code), 0);
		if (param == null)
		{       
			// An unknown error code shows the raw code and sends the player to re-login when the
			// box is dismissed.
			UIManager.Instance.Message(UIUtil.GetText(SYSTEM_STRING.ERROR), string.Format("ERROR_CODE({0})", m_resData.code), MSG_BOX_TYPE.OK, ReLogin);
			return false;
		}

		string message = string.Format("{0}({1})", param.text_jp, m_resData.code);
		// The row's state decides the dismissal action: fatal quits, restart re-logs in, update
		// calls _Update, and continue or any other text only closes the box.
		switch(param.state)
		{
		case "fatal":		UIManager.Instance.Message(UIUtil.GetText(SYSTEM_STRING.ERROR), message, MSG_BOX_TYPE.OK, _Quit);		break;
		case "update":		UIManager.Instance.Message(UIUtil.GetText(SYSTEM_STRING.ERROR), message, MSG_BOX_TYPE.OK, _Update);		break;
		case "continue":	UIManager.Instance.Message(UIUtil.GetText(SYSTEM_STRING.ERROR), message, MSG_BOX_TYPE.OK, null);			break;
		case "restart":		UIManager.Instance.Message(UIUtil.GetText(SYSTEM_STRING.ERROR), message, MSG_BOX_TYPE.OK, ReLogin);		break;
		default:			UIManager.Instance.Message(UIUtil.GetText(SYSTEM_STRING.ERROR), message, MSG_BOX_TYPE.OK, null);			break;
		}
		return false;
	}

	// 서버와 로컬 계정 정보가 잘못되어 서버가 로그인 화면으로 강제 이동
	public void ReLogin(MSG_BOX_RETURN ret) 
	{
		UIUtil.ReLogin();
	}

	public void _Quit(MSG_BOX_RETURN ret)
	{
		Application.Quit();
	}
	public void _Update(MSG_BOX_RETURN ret)
	{
	}

	/// <summary>
	/// The callback is cleared after one call, so each registration fires at most once.
	/// </summary>
	public void OnReceive()
	{
		if (onReceive != null)
		{
			onReceive(m_resData.code);
			onReceive = null;
		}
	}
}
