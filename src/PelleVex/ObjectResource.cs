namespace PelleVex
{
    /// <summary>
    /// A row cell that only shows or hides the object found by uiName.
    /// </summary>
    public class ObjectResource : DefaultResource
    {
    }
}
