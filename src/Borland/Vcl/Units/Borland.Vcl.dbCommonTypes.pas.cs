/*
 * Makes the System unit finish its static initialisation before InitDBCommonTypes runs; the nested
 * class only names TLoginEvent as a field type.
 */
using System.Runtime.CompilerServices;
using Borland.Delphi;
using Borland.Delphi.Units;
using Borland.Delphi.System;
using Borland.Vcl;

namespace Borland.Vcl.Units {
public sealed class DBCommonTypes
{
	private sealed class DBCommonTypeRefs
	{
		private TLoginEvent TLoginEvent;
	}
	static DBCommonTypes() {
		RuntimeHelpers.RunClassConstructor(typeof(DBCommonTypes).TypeHandle);
		RuntimeHelpers.RunClassConstructor(typeof(Borland.Delphi.Units.System).TypeHandle);
		InitDBCommonTypes();
	}

	public static void InitDBCommonTypes() {
	}


}


}
