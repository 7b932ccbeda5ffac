// Part of the SSMS stand-in program (SQL Server Management Studio is not available here): implements Visual Studio's
// COM interfaces for the add-in. A call goes to the handler's public method of the same name and parameter count;
// a call the handler has no method for answers E_NOTIMPL, as a shell without that feature would. The add-in declares
// its own copies of some interop types (EnvDTE80.DTE2, EnvDTE.Document, IVsUIDataSource, ...), which Mono does not
// unify with the SDK's: those are named by their full name, and the proxy can be cast to either copy.
using System;
using System.Linq;
using System.Reflection;
using System.Runtime.Remoting;
using System.Runtime.Remoting.Messaging;
using System.Runtime.Remoting.Proxies;

namespace SsmsHost
{
	internal class ComStandIn : RealProxy, IRemotingTypeInfo
	{
		private const int E_NOTIMPL = -2147467263;
		private readonly object handler;
		private readonly string[] interfaces;

		private ComStandIn(object handler, Type proxiedType, string[] interfaces) : base(proxiedType)
		{
			this.handler = handler;
			this.interfaces = interfaces;
		}

		/// <summary>
		/// Creates an object that implements <typeparamref name="T"/> and the other <paramref name="interfaces"/> through <paramref name="handler"/>.
		/// </summary>
		public static T Create<T>(object handler, params Type[] interfaces)
		{
			return (T)new ComStandIn(handler, typeof(T), new[] { typeof(T) }.Concat(interfaces).Select(i => i.FullName).ToArray()).GetTransparentProxy();
		}

		/// <summary>
		/// Creates an object that can be cast to the interfaces of the given full names, answered by <paramref name="handler"/>.
		/// </summary>
		public static object Create(object handler, params string[] interfaceNames)
		{
			return new ComStandIn(handler, typeof(IServiceProvider), interfaceNames).GetTransparentProxy();
		}

		public string TypeName { get; set; }

		public bool CanCastTo(Type type, object proxy)
		{
			return interfaces.Contains(type.FullName) || type.IsInstanceOfType(handler);
		}

		public override IMessage Invoke(IMessage message)
		{
			IMethodCallMessage call = (IMethodCallMessage)message;
			MethodInfo method = (MethodInfo)call.MethodBase;
			ParameterInfo[] parameters = method.GetParameters();
			object[] args = call.Args.ToArray();
			MethodInfo target = handler.GetType().GetMethod(method.Name, parameters.Select(p => p.ParameterType).ToArray())
				?? handler.GetType().GetMethods().FirstOrDefault(m => m.Name == method.Name && m.GetParameters().Length == parameters.Length);
			object result;
			if (target != null)
			{
				try
				{
					result = target.Invoke(handler, args);
				}
				catch (TargetInvocationException exception)
				{
					return new ReturnMessage(exception.InnerException, call);
				}
			}
			else
			{
				for (int i = 0; i < parameters.Length; i++)
					if (parameters[i].IsOut)
						args[i] = Default(parameters[i].ParameterType.GetElementType());
				result = method.ReturnType == typeof(int) ? E_NOTIMPL : Default(method.ReturnType);
			}
			return new ReturnMessage(result, args, args.Length, call.LogicalCallContext, call);
		}

		private static object Default(Type type)
		{
			return type.IsValueType && type != typeof(void) ? Activator.CreateInstance(type) : null;
		}
	}
}
