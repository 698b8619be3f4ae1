/// <summary>
/// Holds one pending message box request: title, body text, box type and the callback for the
/// pressed button.
/// </summary>
public class MSGBoxData
{
    public string title;
    public string message;
    public MSG_BOX_TYPE mbType;
    public fnMessageBoxReturn fn;

    public MSGBoxData(string _title, string _message, MSG_BOX_TYPE _type, fnMessageBoxReturn _fn)
    {
        title = _title;
        message = _message;
        mbType = _type;
        fn = _fn;
    }
}
