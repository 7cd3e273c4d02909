/// <summary>
/// Short-based message codes run from 0 to 9, with client-to-server codes even and each
/// server-to-client code one higher; the result codes leave 1 unnamed.
/// </summary>
public enum ChatProtocol : short
{
    CLIENT_TO_SERVER_JOIN_ROOM,
    SERVER_TO_CLIENT_JOIN_ROOM,
    CLIENT_TO_SERVER_LEAVE_ROOM,
    SERVER_TO_CLIENT_LEAVE_ROOM,

    CLIENT_TO_SERVER_SEND_VOICE,
    SERVER_TO_CLIENT_SEND_VOICE,
    CLIENT_TO_SERVER_SEND_MSG,
    SERVER_TO_CLIENT_SEND_MSG,

    CLIENT_TO_SERVER_HEART,
    SERVER_TO_CLIENT_HEART,
}

public enum ChatResult : short
{
    Success,
    JOIN_ROOM_KEY_NO_VALID = 2,
    JOIN_ROOM_GAMEID_NO_VALID = 3,
    JOIN_ROOM_HAVE_NO_POSITION = 4,
}
