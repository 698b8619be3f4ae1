// Stand-in for the game server: the state it keeps in memory (accounts, cards, decks, items, mail, missions, battles, ranking).
using System;
using System.Collections.Generic;
using System.Linq;

public sealed class Card
{
	public long uidx;
	public int idx;
	public int lv = 1;
	public int exp;
	public int skill;
	public int skillLv = 1;
	public int rebirth;
	public bool locked;
}

public sealed class Deck
{
	public long uidx;
	/// <summary>
	/// The lrig and every other card, by card uidx.
	/// </summary>
	public List<long> cards = new List<long>();
	/// <summary>
	/// Bought in item_store and not yet sent in deck_info: the client knows it as uidx -1.
	/// </summary>
	public bool pending;
}

public sealed class Mail
{
	public long idx;
	public string from = "Support";
	public int kind;			// item id, card id, or 9999 for a notice
	public int point;			// amount
	public int str;
	public int cardIdx;
}

/// <summary>
/// A battle between its start request and its result request.
/// </summary>
public sealed class Battle
{
	public string kind;			// "dunjeon", "preliminary", "final", "tac"
	public int stage;
	public int diff;
	public int round;
	public DateTime started;
}

public sealed class TacRecord
{
	public int round;
	public int seconds;
	public List<int[]> rewards = new List<int[]>();		// { item id, count }
}

public sealed class Account
{
	public long uid;
	public string uuid = string.Empty;
	public string id = string.Empty;
	public string password = string.Empty;
	public string loginKey = string.Empty;
	public string csCode = string.Empty;
	public string device = string.Empty;
	public string push = string.Empty;

	public string nick = string.Empty;
	public string intro = string.Empty;
	public int level = 1;
	public long exp;

	public long sp;
	public long wm;
	public long ena;
	public int ticket;
	public long friendPoint;

	public int stamina;
	public DateTime staminaTick;

	public int slotMax = 80;
	public int slotBuy;
	public int deckBuy;

	public readonly Dictionary<long, Card> cards = new Dictionary<long, Card>();
	public readonly HashSet<int> book = new HashSet<int>();
	public readonly List<Deck> decks = new List<Deck>();
	public readonly Dictionary<int, int> items = new Dictionary<int, int>();
	public readonly List<Mail> mails = new List<Mail>();
	public readonly HashSet<int> clearedMissions = new HashSet<int>();
	public readonly List<long> friends = new List<long>();

	public int accAttendance;
	public DateTime lastAttendance = DateTime.MinValue;
	public DateTime lastLogin = DateTime.MinValue;

	public readonly HashSet<int> clearedStages = new HashSet<int>();
	public DateTime dailyDate = DateTime.MinValue;
	public readonly bool[] dailyCleared = new bool[3];

	public Battle battle;

	// Infinite battle: preliminary points, final streaks, entry.
	public int prePoint;
	public int finalStreak;
	public int bestStreak;
	public bool finalEntered;

	// Time attack run.
	public int tacDiff;
	public int tacRound;
	public readonly List<TacRecord> tacRecords = new List<TacRecord>();

	public DateTime facebookPromote = new DateTime(2000, 1, 1);
	public DateTime twitterPromote = new DateTime(2000, 1, 1);
	public int snsRecommend;
	public readonly HashSet<string> usedSerials = new HashSet<string>();
	public DateTime wmFreeGacha = new DateTime(2000, 1, 1);
	public DateTime spFreeGacha = new DateTime(2000, 1, 1);

	public long lastCheckedPrice;
	public int monthSpentMonth;
	public long monthSpent;

	public long GetCurrency(string bill)
	{
		switch (bill)
		{
		case "SP":		return sp;
		case "WM":		return wm;
		case "ENA":		return ena;
		case "TICKET":	return ticket;
		case "STAMINA":	return stamina;
		}
		return 0;
	}

	public int ItemCount(int item)
	{
		int n;
		return items.TryGetValue(item, out n) ? n : 0;
	}

	public void AddItem(int item, int count)
	{
		int n = ItemCount(item) + count;
		if (n <= 0)
			items.Remove(item);
		else
			items[item] = n;
	}

	public bool IsInDeck(long cardUidx)
	{
		return decks.Any(d => d.cards.Contains(cardUidx));
	}

	/// <summary>
	/// The lrig card id of the first deck (0 when it has none).
	/// </summary>
	public int LrigIdx
	{
		get
		{
			foreach (Deck d in decks)
			{
				foreach (long u in d.cards)
				{
					Card c;
					if (cards.TryGetValue(u, out c) && GameData.KindOf(c.idx) == ProtocolValue.KIND_LRIG)
						return c.idx;
				}
				break;
			}
			return 0;
		}
	}

	public long LrigUidx
	{
		get
		{
			if (decks.Count == 0)
				return 0;
			foreach (long u in decks[0].cards)
			{
				Card c;
				if (cards.TryGetValue(u, out c) && GameData.KindOf(c.idx) == ProtocolValue.KIND_LRIG)
					return c.uidx;
			}
			return 0;
		}
	}
}

/// <summary>
/// All accounts, found by uid, uuid, id or player code. Handlers run one at a time under Lock.
/// </summary>
public sealed class State
{
	public readonly object Lock = new object();

	readonly Dictionary<long, Account> m_byUid = new Dictionary<long, Account>();
	readonly Dictionary<string, Account> m_byUuid = new Dictionary<string, Account>();
	readonly Dictionary<string, Account> m_byId = new Dictionary<string, Account>();
	readonly Dictionary<string, Account> m_byCsCode = new Dictionary<string, Account>(StringComparer.OrdinalIgnoreCase);

	long m_nextUid = 100001;
	long m_nextCard = 1;
	long m_nextDeck = 1;
	long m_nextMail = 1;

	/// <summary>
	/// The infinite battle now running (0 preliminary, 1 final, 2 time attack, 3 none) and its end;
	/// set at start (GAME_BATTLE_KIND) or by the `battle` console command.
	/// </summary>
	public int battleKind = ProtocolValue.BATTLE_PRELIMINARY;
	public DateTime battleEnd;

	public IEnumerable<Account> Accounts { get { return m_byUid.Values; } }

	public Account ByUid(long uid)
	{
		Account a;
		return m_byUid.TryGetValue(uid, out a) ? a : null;
	}

	public Account ByUuid(string uuid)
	{
		Account a;
		return !string.IsNullOrEmpty(uuid) && m_byUuid.TryGetValue(uuid, out a) ? a : null;
	}

	public Account ById(string id)
	{
		Account a;
		return !string.IsNullOrEmpty(id) && m_byId.TryGetValue(id, out a) ? a : null;
	}

	public Account ByCsCode(string code)
	{
		Account a;
		return !string.IsNullOrEmpty(code) && m_byCsCode.TryGetValue(code, out a) ? a : null;
	}

	public Account CreateAccount(string uuid, DateTime now, Random rnd)
	{
		Account a = new Account();
		a.uid = m_nextUid++;
		a.uuid = uuid ?? string.Empty;
		// The player code: eight characters, letters and digits that cannot be misread.
		const string chars = "ABCDEFGHJKLMNPQRSTUVWXYZ23456789";
		do
		{
			char[] code = new char[8];
			for (int i = 0; i < code.Length; ++i)
				code[i] = chars[rnd.Next(chars.Length)];
			a.csCode = new string(code);
		} while (m_byCsCode.ContainsKey(a.csCode));
		a.staminaTick = now;

		m_byUid[a.uid] = a;
		if (a.uuid.Length > 0)
			m_byUuid[a.uuid] = a;
		m_byCsCode[a.csCode] = a;
		return a;
	}

	public void SetId(Account a, string id, string password)
	{
		if (a.id.Length > 0)
			m_byId.Remove(a.id);
		a.id = id;
		a.password = password;
		m_byId[id] = a;
	}

	/// <summary>
	/// The card's uidx starts with its get time in 13 digits of Unix milliseconds, as the client
	/// reads it (CardBase.SetInfo), then 3 digits that keep the cards of one moment apart.
	/// </summary>
	public Card NewCard(Account a, int idx, int skill, int skillLv, DateTime now)
	{
		m_nextCard = Math.Max(m_nextCard, new DateTimeOffset(now).ToUnixTimeMilliseconds() * 1000);
		Card c = new Card { uidx = m_nextCard++, idx = idx, skill = skill, skillLv = Math.Max(1, skillLv) };
		a.cards[c.uidx] = c;
		a.book.Add(idx);
		return c;
	}

	public Deck NewDeck(Account a)
	{
		Deck d = new Deck { uidx = m_nextDeck++ };
		a.decks.Add(d);
		return d;
	}

	public Mail SendMail(Account a, string from, int kind, int point)
	{
		Mail m = new Mail { idx = m_nextMail++, from = from, kind = kind, point = point, cardIdx = GameData.IsCardKind(GameData.KindOf(kind)) ? kind : 0 };
		a.mails.Add(m);
		return m;
	}

	/// <summary>
	/// Rank by best final streak (1 = best), 0 for an account with no win.
	/// </summary>
	public int RankOf(Account a)
	{
		if (a.bestStreak <= 0)
			return 0;
		return Ranked().FindIndex(x => x.uid == a.uid) + 1;
	}

	public List<Account> Ranked()
	{
		return m_byUid.Values.Where(x => x.bestStreak > 0).OrderByDescending(x => x.bestStreak).ThenBy(x => x.uid).ToList();
	}
}
