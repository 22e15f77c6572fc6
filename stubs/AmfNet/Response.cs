// Stand-in for the AMF serializer library that Fuel.AmfNet names: one answer (a response body).

namespace Fuel.AmfNet
{
    public class Response
    {
        // The response URI of the call answered ("/1").
        public string Target { get; set; }

        // The handler named after it in the body's target URI: "onResult" or "onStatus".
        public string CallBack { get; set; }

        public object Data { get; set; }
    }
}
