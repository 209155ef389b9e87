using System;

namespace DataAnalysisSupport.Exceptions
{
    /// <summary>A favourites file whose content is not in the expected format.</summary>
    public class UnexpectedFormatException : Exception
    {
        public UnexpectedFormatException() { }

        public UnexpectedFormatException(string message) : base(message) { }
    }
}
