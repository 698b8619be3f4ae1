// Stand-in for NGUI: UIInput, a text field; value goes through validation and the limit, shows in the label, Submit runs onSubmit.
using System.Collections.Generic;
using System.Text;
using UnityEngine;

public class UIInput : UIWidgetContainer
{
	public enum InputType
	{
		Standard,
		AutoCorrect,
		Password,
	}

	public enum Validation
	{
		None,
		Integer,
		Float,
		Alphanumeric,
		Username,
		Name,
		Filename,
	}

	public delegate char OnValidate (string text, int charIndex, char addedChar);

	/// <summary>The input whose onSubmit or onChange list is running.</summary>
	public static UIInput current;

	/// <summary>The input that has the focus.</summary>
	public static UIInput selection;

	public UILabel label;
	public InputType inputType = InputType.Standard;
	public Validation validation = Validation.None;

	/// <summary>Longest value kept; 0 is no limit.</summary>
	public int characterLimit = 0;

	/// <summary>PlayerPrefs key the value is loaded from at Start and saved to when it changes.</summary>
	public string savedAs;

	public Color activeTextColor = Color.white;

	public List<EventDelegate> onSubmit = new List<EventDelegate>();
	public List<EventDelegate> onChange = new List<EventDelegate>();

	/// <summary>Per-character filter: returns the character to add, or 0 to drop it.</summary>
	[System.NonSerialized] public OnValidate onValidate;

	[SerializeField] protected string mValue;

	[System.NonSerialized] protected string mDefaultText = "";
	[System.NonSerialized] protected Color mDefaultColor = Color.white;
	[System.NonSerialized] protected bool mDoInit = true;
	[System.NonSerialized] protected bool mLoadSavedValue = true;

	/// <summary>
	/// The text. Setting it filters it (onValidate, else validation; then characterLimit), saves it
	/// under savedAs, shows it in the label and runs onChange when it changed.
	/// </summary>
	public string value
	{
		get
		{
			if (mDoInit) Init();
			return mValue ?? "";
		}
		set
		{
			if (mDoInit) Init();
			value = Validate(value);
			if (mValue != value)
			{
				mValue = value;
				mLoadSavedValue = false;
				SaveToPlayerPrefs(value);
				UpdateLabel();
				ExecuteOnChange();
			}
		}
	}

	public bool isSelected
	{
		get { return selection == this; }
		set
		{
			if (!value) { if (isSelected) selection = null; }
			else selection = this;
		}
	}

	/// <summary>Runs the value through onValidate (or validation) character by character, then the limit.</summary>
	public string Validate (string val)
	{
		if (string.IsNullOrEmpty(val)) return "";

		StringBuilder sb = new StringBuilder(val.Length);

		for (int i = 0; i < val.Length; ++i)
		{
			char c = val[i];
			if (onValidate != null) c = onValidate(sb.ToString(), sb.Length, c);
			else if (validation != Validation.None) c = Validate(sb.ToString(), sb.Length, c);
			if (c != 0) sb.Append(c);
		}

		if (characterLimit > 0 && sb.Length > characterLimit)
			return sb.ToString(0, characterLimit);
		return sb.ToString();
	}

	protected char Validate (string text, int pos, char ch)
	{
		if (validation == Validation.None || !enabled) return ch;

		if (validation == Validation.Integer)
		{
			if (ch >= '0' && ch <= '9') return ch;
			if (ch == '-' && pos == 0 && !text.Contains("-")) return ch;
		}
		else if (validation == Validation.Float)
		{
			if (ch >= '0' && ch <= '9') return ch;
			if (ch == '-' && pos == 0 && !text.Contains("-")) return ch;
			if (ch == '.' && !text.Contains(".")) return ch;
		}
		else if (validation == Validation.Alphanumeric)
		{
			if (ch >= 'A' && ch <= 'Z') return ch;
			if (ch >= 'a' && ch <= 'z') return ch;
			if (ch >= '0' && ch <= '9') return ch;
		}
		else if (validation == Validation.Username)
		{
			if (ch >= 'A' && ch <= 'Z') return (char)(ch - 'A' + 'a');
			if (ch >= 'a' && ch <= 'z') return ch;
			if (ch >= '0' && ch <= '9') return ch;
		}
		else if (validation == Validation.Filename)
		{
			if (ch == ':' || ch == '/' || ch == '\\' || ch == '<' || ch == '>' || ch == '|' || ch == '^' || ch == '*' || ch == ';' || ch == '"' || ch == '`' || ch == '\t' || ch == '\n') return (char)0;
			return ch;
		}
		else if (validation == Validation.Name)
		{
			char lastChar = (text.Length > 0) ? text[System.Math.Clamp(pos, 0, text.Length - 1)] : ' ';
			char nextChar = (text.Length > 0) ? text[System.Math.Clamp(pos + 1, 0, text.Length - 1)] : '\n';

			if (ch >= 'a' && ch <= 'z')
			{
				if (lastChar == ' ') return (char)(ch - 'a' + 'A');
				return ch;
			}
			else if (ch >= 'A' && ch <= 'Z')
			{
				if (lastChar != ' ' && lastChar != '\'') return (char)(ch - 'A' + 'a');
				return ch;
			}
			else if (ch == '\'')
			{
				if (lastChar != ' ' && lastChar != '\'' && nextChar != '\'' && !text.Contains("'")) return ch;
			}
			else if (ch == ' ')
			{
				if (lastChar != ' ' && lastChar != '\'' && nextChar != ' ' && nextChar != '\'') return ch;
			}
		}
		return (char)0;
	}

	/// <summary>Runs onSubmit with this input as current (when the input is enabled and active), and saves the value.</summary>
	public void Submit ()
	{
		if (NGUITools.GetActive(this))
		{
			mValue = value;

			if (current == null)
			{
				current = this;
				try { EventDelegate.Execute(onSubmit); }
				finally { current = null; }
			}
			SaveToPlayerPrefs(mValue);
		}
	}

	public void LoadValue ()
	{
		if (!string.IsNullOrEmpty(savedAs))
		{
			string val = (mValue ?? "").Replace("\\n", "\n");
			mValue = "";
			value = PlayerPrefs.HasKey(savedAs) ? PlayerPrefs.GetString(savedAs) : val;
		}
	}

	protected void SaveToPlayerPrefs (string val)
	{
		if (!string.IsNullOrEmpty(savedAs))
		{
			PlayerPrefs.SetString(savedAs, val ?? "");
		}
	}

	protected void Init ()
	{
		if (mDoInit && label != null)
		{
			mDoInit = false;
			mDefaultText = label.text;
			mDefaultColor = label.color;
			label.supportEncoding = false;
			UpdateLabel();
		}
	}

	protected virtual void Start ()
	{
		if (mLoadSavedValue && !string.IsNullOrEmpty(savedAs)) LoadValue();
		else value = (mValue ?? "").Replace("\\n", "\n");
	}

	protected void ExecuteOnChange ()
	{
		if (current == null && EventDelegate.IsValid(onChange))
		{
			current = this;
			try { EventDelegate.Execute(onChange); }
			finally { current = null; }
		}
	}

	/// <summary>
	/// Shows the value in the label (stars for a password); an empty, unselected input shows the
	/// label's original text in its original colour.
	/// </summary>
	public void UpdateLabel ()
	{
		if (label != null)
		{
			if (mDoInit) Init();
			bool selected = isSelected;
			string fullText = mValue ?? "";
			bool isEmpty = string.IsNullOrEmpty(fullText);
			label.color = (isEmpty && !selected) ? mDefaultColor : activeTextColor;
			string processed;

			if (isEmpty)
			{
				processed = selected ? "" : mDefaultText;
			}
			else if (inputType == InputType.Password)
			{
				processed = new string('*', fullText.Length);
			}
			else processed = fullText;

			label.text = processed;
		}
	}

	protected virtual void OnDisable ()
	{
		if (isSelected) selection = null;
	}
}
