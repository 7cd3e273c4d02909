/*
 * Fills one static WheelToSignUpData from the client's current game room, turning the join cost
 * into a short text with a unit suffix. The view reads that shared object directly when it draws.
 */
namespace PelleVex
{
	using PureMVC.Patterns;
	using PureMVC.Interfaces;

	public class GAWheelToSignUpProxy:Proxy
	{
		public new static string NAME = "WheelToSignUpProxy";

		/// <summary>
		/// Static and shared: the view shows whatever InitWheelToSignUpData last wrote here.
		/// </summary>
		public static WheelToSignUpData whelldata = new WheelToSignUpData();

		public GAWheelToSignUpProxy():base(NAME)
		{
		}

		/// <summary>
		/// 初始化转轮报名数据.
		/// </summary>
		public void InitWheelToSignUpData()
		{
			RenvoVio.BaseCom.GameRoom _mtr = RenvoVio.BaseCom.GameClient.GetCurGameRoom ();
			whelldata.gameid = _mtr.gameid;
			whelldata.roomid = _mtr.room_id.ToString();
			whelldata.score = _mtr.match_award_max.ToString();
			whelldata.titel = TransformTextUnit(_mtr.match_join_cost) + "豆";
			whelldata.awardType = _mtr.match_award_type.ToString();
		}

		//单位转化
		private static string TransformTextUnit(double var)
		{
			// Picks the unit by the length of the default ToString, so 1234 stays "1234", 12345
			// becomes "1.2345万" and 123456789 becomes "1.23456789亿".
			int unitInfoLen = var.ToString().Length;

			if(unitInfoLen < 5)
			{
				return var.ToString();
			}
			else if(unitInfoLen >= 5 && unitInfoLen < 9)
			{
				double v = (var / 10000.0);
				return v.ToString() + "万";
			}
			else
			{
				double v = (var / 100000000.0);
				return v.ToString() + "亿";
			}
		}
	}

	public class WheelToSignUpData
	{
		public string score;
		public string tickets;
		public string roomid;
		public string gameid;
		public string titel;
		public string awardType;//奖励类型

		public WheelToSignUpData()
		{
			score = string.Empty;
			tickets = string.Empty;
			roomid = string.Empty;
			gameid = string.Empty;
			titel = string.Empty;
			awardType = "0";
		}
	}
}
