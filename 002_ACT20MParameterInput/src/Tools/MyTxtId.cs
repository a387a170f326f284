namespace ACT20MParameterInput.Tools
{
    /// <summary>
    /// A text id as TranslateText takes it: made from a Tt id, used as the number it stands for.
    /// </summary>
    internal struct MyTxtId
    {
        private readonly ushort Id;

        private MyTxtId(ushort id)
        {
            Id = id;
        }

        public static explicit operator MyTxtId(Tt id)
        {
            return new MyTxtId((ushort)id);
        }

        public static implicit operator int(MyTxtId id)
        {
            return id.Id;
        }
    }
}
