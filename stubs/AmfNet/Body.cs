// Stand-in for the AMF serializer library that Fuel.AmfNet names: one remoting call (a request body).

namespace Fuel.AmfNet
{
    public class Body
    {
        public Body(string methodName, string className, string target, object param)
        {
            Method = methodName;
            MethodType = className;
            Target = target;
            Param = param;
        }

        // The response URI of the call ("/1"); the answer comes back to Target + "/onResult" or "/onStatus".
        public string Target { get; }

        // The remote class name; the body's target URI is MethodType + "." + Method.
        public string MethodType { get; }

        public string Method { get; }

        // The call's arguments, sent as a strict array.
        public object Param { get; }
    }
}
