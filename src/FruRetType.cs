namespace Intel.SSR.Formats.Fru
{
    /// <summary>One entry of a FRU area: its field name and its decoded value.</summary>
    public class FruRetType
    {
        /// <summary>Creates an instance of FruRetType class.</summary>
        public FruRetType(string name, string value) { Name = name; Value = value; }

        /// <summary>Field name.</summary>
        public string Name { get; }

        /// <summary>Decoded value as text.</summary>
        public string Value { get; }
    }
}
