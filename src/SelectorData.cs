/*
 * Keeps one lazily created instance that owns the game-wide data: the battle state, the player's
 * MyInstanceData, the GDInstance and GlobalConstant read through GDSerializer, and a ServerInfo
 * slot. The first read of Instance builds the object and runs _Init. After that, the static
 * properties read and replace the instance's fields directly.
 */
using System;
using UnityEngine;

public sealed class SelectorData
{
	#region Singleton
	private static SelectorData m_instance;
	public SelectorData() { }
	public static SelectorData Instance
	{
		get
		{
			if (m_instance == null)
			{
				// m_instance is set before _Init runs, so the Instance reads inside LoadGD and
				// LoadGC return this same object instead of building another.
				m_instance = new SelectorData();
				m_instance._Init();
			}
			return m_instance;
		}
	}
	#endregion

	#region structure & class
	public static class Define
	{
		public const int SUMMON_MAX = 5;
		public const int MAX_ARTSCARD = 3;
	}

	public struct stConditionData
	{
		public int nConID;
		public int nConType;
	}

	public struct stSkillData
	{
		public int nID;
		public eSummonType SummonType;
		public int nOwnIdx;
		public int nTargetIdx;
		public string strAction;
		public string strTarget;
		public string strAlly;
		public Vector3 v3Pos;
		public int nBuffIcon;
		public float fHitFX;
		public float fCastFX;
		public float fParam1;
		public float fParam2;
		public float fParam3;
		public float fRange;
		public int nChargeCount;
		public float fDuration;
	}

	public struct stSpellData
	{
		public int nID;
		public bool bArts;
		public int nLevel;
		public int nMaxLevel;
		public eSummonType SummonType;
		public string strAction;
		public string strTarget;
		public string strAlly;
		public Vector3 v3Pos;
	}
	#endregion

	#region member variable
	#region Game
	public int UNIT_LAYER;
	private InGameData _InGameData;
	#endregion

	#region GameServer / DataServer
	private MyInstanceData _MyData;
	private GDInstance _GD;
	private GlobalConstant _GC;
	private ServerInfo _ServerInfo;
	#endregion
	#endregion

	public void _Init()
	{
		_InGameData = new InGameData();
		_MyData = new MyInstanceData();

		// NameToLayer returns -1 when no layer named UnitCamera exists.
		UNIT_LAYER = LayerMask.NameToLayer("UnitCamera");

		LoadGD();
		LoadGC();
	}

	public static void LoadGD()
	{
		// If the load leaves the field null, an empty default object takes its place, so GD is not
		// null once this returns.
		GDSerializer.Load("GlobalDatas", out Instance._GD);
		if(Instance._GD == null)
			Instance._GD = new GDInstance();
	}

	public static void LoadGC()
	{
		GDSerializer.Load("GlobalConstant", out Instance._GC);
		if(Instance._GC == null)
			Instance._GC = new GlobalConstant();
	}

	#region member property
	public static InGameData	InGameData { get { return Instance._InGameData; } set { Instance._InGameData = value; } }
	public static MyInstanceData	MyData { get { return Instance._MyData; } set { Instance._MyData = value; } }
	public static GDInstance		GD { get { return Instance._GD; } set { Instance._GD = value; } }
	public static GlobalConstant	GC { get { return Instance._GC; } set { Instance._GC = value; } }
	/// <summary>
	/// _Init never sets _ServerInfo, so this reads null until something assigns it.
	/// </summary>
	public static ServerInfo		ServerInfo { get { return Instance._ServerInfo; } set { Instance._ServerInfo = value; } }
	#endregion
}
