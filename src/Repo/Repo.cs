/*
 * Base shapes for JSON exchanged with the server, serialized by LitJson from public fields.
 * Requests carry the command name plus the user id and login key taken from the current player
 * data at construction. Responses carry a command name and a code, and success is judged by the
 * command name alone.
 */
using LitJson;

namespace Repo
{
    // 요청
    public abstract class ReqBase
    {
        public string cmd = string.Empty;
        public long uid = -1;
        public string login_key = string.Empty;

        /// <summary>
        /// Identity comes from player data at construction time, so a request built before login
        /// gets the values held then.
        /// </summary>
        public ReqBase()
        {
            uid = SelectorData.MyData.UID;
            login_key = SelectorData.MyData.LoginKey;
        }

        public virtual string ToJson()
        {
            return JsonMapper.ToJson(this);
        }
    }

    // 응답
    public abstract class ReceiveBase
    {
        public const string ERROR_STRING = "error";

        public int code;
        public string cmd = string.Empty;

        protected ReceiveBase() { }
        /// <summary>
        /// Any cmd other than "error" counts as success, whatever the code value.
        /// </summary>
        public bool IsSuccess { get { return cmd != ERROR_STRING; } }

        public virtual string ToJson()
        {
            return JsonMapper.ToJson(this);
        }
    }
}
