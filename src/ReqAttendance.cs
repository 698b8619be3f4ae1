/*
 * Sends the attendance command with no arguments and, when the reply's attendance_chk is 1, marks
 * the session as a first login and stores the accumulated attendance count.
 */
using UnityEngine;

public class ReqAttendance : NetBase
{
	public override bool IsEncrypt { get { return false; } }

	public override string Generate(params object[] param)
	{
		// Generate Json
		Repo.Attendance_CS CS = new Repo.Attendance_CS();
		CS.cmd = "attandence";

		return CS.ToJson();
	}

	public override Repo.ReceiveBase Parse(string json)
	{
		return LitJson.JsonMapper.ToObject<Repo.Attendance_SC>(json); 
	}

	public override bool Excute(string json)
	{
		bool bResult = base.Excute(json);
		if (bResult)
		{
			Repo.Attendance_SC SC = m_resData as Repo.Attendance_SC;

			// Any other attendance_chk value leaves the first-login flag and attendance count as
			// they were.
			if(SC.attendance_chk == 1)
			{
				SelectorData.MyData.IsFirstLogin = true;
				SelectorData.MyData.AccAttendance = SC.acc_attendance;
			}
		}

		return bResult;
	}
}
