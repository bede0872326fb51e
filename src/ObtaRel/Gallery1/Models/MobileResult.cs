/*
 * A generic response envelope: a success flag, an untyped Data payload and a message.
 */
namespace Gallery1.Models
{
    public class MobileResult
    {
        public bool Result { get; set; }
        public object Data { get; set; }
        public string Message { get; set; }
    }
}
