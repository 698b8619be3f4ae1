/// <summary>
/// (int)Enum.Parse(type.ToUpper()) indexes UINarration's labels, so members run 0 to n-1 in that
/// order and their names are the script's narration types. No line of src names one yet.
/// </summary>
public enum NARRATION_TYPE
{
}
