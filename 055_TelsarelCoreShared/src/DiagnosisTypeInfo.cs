namespace Telsarel.Core.Shared
{
    /// <summary>What a diagnosis data item shows: a status value or a diagnosis text.</summary>
    public enum DiagnosisTypeInfo
    {
        Default,
        DiagnosisStatus,
        DiagnosisText
    }
}
