// Stands in for the J# runtime (vjslib): only the attributes that the add-in uses.
using System;

namespace com.ms.vjsharp.cor
{
	/// <summary>Names the Java interfaces that a class implements.</summary>
	[AttributeUsage(AttributeTargets.Class)]
	public class JavaInterfacesAttribute : Attribute
	{
		public JavaInterfacesAttribute(string interfaces) {}
	}

	/// <summary>Marks an interface as a Java interface.</summary>
	[AttributeUsage(AttributeTargets.Interface)]
	public class JavaInterfaceAttribute : Attribute
	{
	}

	/// <summary>Holds the Java access flags of a member.</summary>
	public class JavaFlagsAttribute : Attribute
	{
		public JavaFlagsAttribute(int flags) {}
	}

	/// <summary>Names the exceptions that a Java method declares.</summary>
	public class JavaThrownExceptionsAttribute : Attribute
	{
		public JavaThrownExceptionsAttribute(string exceptions) {}
	}
}
