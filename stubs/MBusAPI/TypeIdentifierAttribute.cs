// Stand-in for the COM type library of MBusAPI.dll, as far as 008's event delegates name it: 008 embedded
// the delegates (src/MBusAPI/*_Define.cs, built here) with [TypeIdentifier(library, name)], which marks a
// copy of a type whose definition lies in the library. Here this assembly is the library: inside
// namespace MBusAPI their [TypeIdentifier] is this attribute, which keeps the library and name and
// leaves the delegates plain definitions (with the framework's attribute, the compiler would take
// them for copies and look for the definitions elsewhere: error CS1748 in 008).
using System;

namespace MBusAPI
{
	[AttributeUsage(AttributeTargets.Delegate | AttributeTargets.Interface | AttributeTargets.Class | AttributeTargets.Struct | AttributeTargets.Enum, Inherited = false)]
	public sealed class TypeIdentifierAttribute : Attribute
	{
		public TypeIdentifierAttribute(string scope, string identifier)
		{
			Scope = scope;
			Identifier = identifier;
		}

		public string Scope { get; private set; }
		public string Identifier { get; private set; }
	}
}
