// Stand-in for the AMF serializer library that Fuel.AmfNet names: an AMF packet's bodies.

using System.Collections.Generic;

namespace Fuel.AmfNet
{
    public class Message
    {
        public List<Body> Bodies { get; } = new List<Body>();

        public List<Response> Response { get; } = new List<Response>();
    }
}
