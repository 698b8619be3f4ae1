/*
 * Attendance request and reply shapes; the reply carries three integer counters.
 */
using Repo;
using System.Net.Sockets;

namespace Repo
{
	public class Attendance_CS : ReqBase
	{
	}

	public class Attendance_SC : ReceiveBase
	{
		public int attendance_chk;
		public int preliminary_ticket;
		public int acc_attendance;
	}
}
