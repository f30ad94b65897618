/*
 * Makes the System and SysUtils units finish static initialisation, in that order, before
 * InitDBByteBuffer runs; the nested class only names TDBByteBuffer as a field type.
 */
using System.Runtime.CompilerServices;
using Borland.Delphi;
using Borland.Delphi.Units;
using Borland.Delphi.System;

namespace DBByteBuffer.Units {
public sealed class DBByteBuffer
{
	private sealed class DBByteBufferTypes
	{
		private TDBByteBuffer TDBByteBuffer;
	}
	static DBByteBuffer() {
		RuntimeHelpers.RunClassConstructor(typeof(DBByteBuffer).TypeHandle);
		RuntimeHelpers.RunClassConstructor(typeof(Borland.Delphi.Units.System).TypeHandle);
		RuntimeHelpers.RunClassConstructor(typeof(Borland.Vcl.Units.SysUtils).TypeHandle);
		InitDBByteBuffer();
	}

	public static void InitDBByteBuffer() {
	}


}


}
