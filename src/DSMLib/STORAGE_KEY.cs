namespace DSMLib
{
    /// <summary>
    /// Keys of the values the client keeps on the device (PlayerPrefs); a key is stored under
    /// its member name. input_user_name: the last account name and its remember flag.
    /// </summary>
    public enum STORAGE_KEY
    {
        input_user_name
    }
}
