namespace VelneRel
{
    /// <summary>Body of "...playchattips": the speaker's user id and the chat word index.</summary>
    public class ChatInfo
    {
        public string uid;
        public int length;

        public ChatInfo(string id, int len)
        {
            uid = id;
            length = len;
        }
    }
}
