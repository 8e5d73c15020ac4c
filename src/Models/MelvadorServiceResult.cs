/*
 * Generic envelope for a service reply: a numeric result type, a message, and a payload of type T.
 */
namespace InfosRadarsAndroid.Models
{
    public class MelvadorServiceResult<T>
    {
        public int ServiceResultType { get; set; }
        public string ServiceResultMessage { get; set; }
        public T ServiceResultData { get; set; }
    }
}
