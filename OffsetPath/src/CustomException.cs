namespace OffsetPath
{
    /// <summary>
    /// Error raised by the offset and skeleton code for invalid input or an inconsistent state.
    /// </summary>
    public class CustomException : System.Exception
    {
        public CustomException(string message) : base(message)
        {
        }
    }
}
