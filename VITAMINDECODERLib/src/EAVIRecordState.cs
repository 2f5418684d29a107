namespace VITAMINDECODERLib
{
    /// <summary>
    /// State of the AVI recording, as AVIStatus reports it; StartAVIConversion and
    /// StopAVIConversion move between the two.
    /// </summary>
    public enum EAVIRecordState : int
    {
        AVIRECORD_Stop = 0x00000000,
        AVIRECORD_Recording = 0x00000001,
    }
}
