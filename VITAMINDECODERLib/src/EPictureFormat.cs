namespace VITAMINDECODERLib
{
    /// <summary>
    /// Picture format SaveSnapshot writes.
    /// </summary>
    public enum EPictureFormat : int
    {
        PF_JPEG = 0x00000000,
    }
}
