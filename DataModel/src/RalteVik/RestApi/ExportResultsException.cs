/*
 * Exception that the results client throws for service-side rejections and failed status codes,
 * with the three standard exception constructors.
 */
namespace RalteVik.RestApi
{
    public class ExportResultsException : System.Exception
    {
        public ExportResultsException()
        { }
        public ExportResultsException(string message)
            : base(message)
        { }
        public ExportResultsException(string message, System.Exception innerException)
            : base(message, innerException)
        { }
    }
}
