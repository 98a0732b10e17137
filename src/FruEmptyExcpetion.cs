using System;

namespace Intel.SSR.Formats.Fru
{
    /// <summary>Thrown when a FRU area is not present in the FRU content.</summary>
    public class FruEmptyExcpetion : Exception
    {
        /// <summary>Creates an instance of FruEmptyExcpetion class.</summary>
        public FruEmptyExcpetion(string message) : base(message) { }
    }
}
