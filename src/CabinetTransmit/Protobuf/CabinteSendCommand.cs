namespace CabinetTransmit.Protobuf
{
    /// <summary>
    /// Support server commands of the prize cabinet (flicking: scan a cabinet's code, exchange a
    /// prize there). GAFlickingProxy casts them to DataCommand, whose value is also the callback
    /// slot (below 100), so they keep clear of DataCommand's own values.
    /// </summary>
    public enum CabinteSendCommand
    {
        CHECK_SCAN = 90,
        EXCHANGE = 91,
        CreateTask = 92,
        GetCaptcha = 93,
    }
}
