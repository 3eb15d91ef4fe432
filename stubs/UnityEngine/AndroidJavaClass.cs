// Stand-in for UnityEngine.AndroidJavaClass and AndroidJavaException (Unity 4): static calls into the game's Android
// Java plug-ins, which are small C# stand-ins in stubs/Android/ found by their Java class name.
using System;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	public class AndroidJavaClass
	{
		// Java class name -> the stand-in whose public static methods carry the Java method names.
		static readonly Dictionary<string, Type> s_Classes = new Dictionary<string, Type>
		{
			{ "com.melletra.DND.mi.AssetCopyer", typeof(AndroidPlugins.AssetCopyer) },
			{ "com.game.Ourplam.PayManager", typeof(AndroidPlugins.PayManager) },
		};

		readonly string m_ClassName;
		readonly Type m_Class;

		// Throws AndroidJavaException for a class that no stand-in provides, as a missing Java class does.
		public AndroidJavaClass(string className)
		{
			if (className == null || !s_Classes.TryGetValue(className, out m_Class))
			{
				throw new AndroidJavaException("java.lang.ClassNotFoundException: " + className);
			}
			m_ClassName = className;
		}

		public void CallStatic(string methodName, params object[] args)
		{
			Invoke(methodName, typeof(void), args);
		}

		public ReturnType CallStatic<ReturnType>(string methodName, params object[] args)
		{
			return (ReturnType)Invoke(methodName, typeof(ReturnType), args);
		}

		// As JNI does, the method is found by name, argument types and return type.
		object Invoke(string methodName, Type returnType, object[] args)
		{
			if (args == null)
			{
				args = new object[0];
			}
			foreach (MethodInfo method in m_Class.GetMethods(BindingFlags.Public | BindingFlags.Static))
			{
				if (method.Name != methodName || method.ReturnType != returnType || !Fits(method.GetParameters(), args))
				{
					continue;
				}
				try
				{
					return method.Invoke(null, args);
				}
				catch (TargetInvocationException e)
				{
					throw new AndroidJavaException(e.InnerException.GetType().FullName + ": " + e.InnerException.Message, e.InnerException);
				}
			}
			throw new AndroidJavaException("java.lang.NoSuchMethodError: no static method " + m_ClassName + "." + methodName
				+ " with " + args.Length + " argument(s) returning " + returnType.Name);
		}

		static bool Fits(ParameterInfo[] parameters, object[] args)
		{
			if (parameters.Length != args.Length)
			{
				return false;
			}
			for (int i = 0; i < args.Length; i++)
			{
				Type type = parameters[i].ParameterType;
				if (args[i] == null ? type.IsValueType : !type.IsInstanceOfType(args[i]))
				{
					return false;
				}
			}
			return true;
		}
	}

	public sealed class AndroidJavaException : Exception
	{
		public AndroidJavaException(string message) : base(message)
		{
		}

		public AndroidJavaException(string message, Exception inner) : base(message, inner)
		{
		}
	}
}
