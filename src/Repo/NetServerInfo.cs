/*
 * Plain message classes with public fields only. Request types end in _CS and derive ReqBase, and
 * response types end in _SC and derive ReceiveBase.
 */
using UnityEngine;

namespace Repo {
	/// <summary>
	/// A request carrying a single long identifier.
	/// </summary>
	public class WakeUpSign_CS : ReqBase {
		public long wake_card_uidx; 
	}
	
	public class WakeUpSign_SC : ReceiveBase {
		public long card_uidx; 
		public int card_idx; 
		public int card_max_lv; 
		public int remain_game_point; 
		public int limit_cnt; 
	}
	
	
	/// <summary>
	/// Repeated entries are held as arrays of the nested data classes, next to plain integer
	/// fields.
	/// </summary>
	public class TacResult_SC : ReceiveBase {
		public TimeData[] time;
		public class TimeData {
			public int time_round; 
			public int time_second; 
			public int reward_1; 
			public int reward_1_cnt; 
			public int reward_2; 
			public int reward_2_cnt; 
			public int reward_3; 
			public int reward_3_cnt; 
		}
		public int round; 
		public int lrig_exp; 
		public int game_point; 
		public int user_exp; 
		public int slot_max; 
		public int stamina_max; 
		public int user_lv; 
		public Get_cardData[] get_card;
		public class Get_cardData {
			public int card_idx; 
			public int card_max_lv; 
			public int card_lv; 
			public int card_exp; 
			public int limit_cnt; 
			public int evolve_cnt; 
			public int card_skl_lv; 
			public int card_skl_max_lv; 
			public int card_rarity; 
			public long card_uidx; 
			public int card_skl_kind; 
			public int card_exp_max; 
		}
		public Msg_cardData[] msg_card;
		public class Msg_cardData {
			public int card_idx; 
		}
	}
}
