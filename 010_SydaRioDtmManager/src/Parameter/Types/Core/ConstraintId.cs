namespace SydaRio.DtmManager.Parameter.Types.Core
{
    /// <summary>
    /// Ids of the constraint properties of binary parameters; they follow the ids of
    /// <see cref="PropertyIds"/> and <see cref="ParameterProperty"/>.
    /// </summary>
    public static class ConstraintId
    {
        public const ushort StringLength = 32;

        public const ushort BinaryData = 33;

        public const ushort ValidationType = 34;
    }
}
