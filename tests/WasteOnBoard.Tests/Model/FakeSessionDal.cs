using System;
using System.Reflection;
using System.Runtime.Remoting;
using System.Runtime.Remoting.Messaging;
using System.Runtime.Remoting.Proxies;
using Dalvaria.WasteOnBoard.Model;

namespace WasteOnBoard.Tests.Model
{
	/// <summary>
	/// A backend that answers every call with the default value of its result.
	/// </summary>
	class FakeSessionDal : RealProxy
	{
		FakeSessionDal() : base(typeof(ISessionDal)) { }

		public static ISessionDal Create() => (ISessionDal)new FakeSessionDal().GetTransparentProxy();

		readonly System.Collections.Generic.List<IMethodCallMessage> calls = new System.Collections.Generic.List<IMethodCallMessage>();

		/// <summary>The calls the backend was given, in order.</summary>
		public static System.Collections.Generic.List<IMethodCallMessage> Calls(ISessionDal dal) => ((FakeSessionDal)RemotingServices.GetRealProxy(dal)).calls;

		public override IMessage Invoke(IMessage msg)
		{
			var call = (IMethodCallMessage)msg;
			lock (calls)
				calls.Add(call);
			var type = ((MethodInfo)call.MethodBase).ReturnType;
			object result = type.IsValueType && type != typeof(void) ? Activator.CreateInstance(type) : null;
			return new ReturnMessage(result, null, 0, call.LogicalCallContext, call);
		}
	}
}
