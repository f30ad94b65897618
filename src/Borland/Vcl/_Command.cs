/*
 * COM-imported dual interface for a command object: set its text, timeout, type and parameters,
 * then execute or cancel it. Calls go through vtable slots in declaration order, so members must
 * not be reordered or inserted.
 */
namespace Borland.Vcl {
	using System;
	using Borland.Delphi;
	using System.Runtime.InteropServices;
	using System.ComponentModel;
	
	[ComImport()]
	[InterfaceType(ComInterfaceType.InterfaceIsDual)]
	[Guid("0000054E-0000-0010-8000-00AA006D2EA4")]
	[TUnitName("Borland.Vcl.ADOInt")]
	public interface _Command {
		[Browsable(false)]
		Properties Properties {
			get;
		}
		/// <summary>
		/// ActiveConnection is exposed as explicit accessor methods, and the third takes a variant,
		/// so either an interface or a variant can be assigned.
		/// </summary>
		_Connection get_ActiveConnection();
		void set_ActiveConnection([In()] _Connection ppvObject);
		void _set_ActiveConnection([OleVariant()] object ppvObject);
		[Browsable(false)]
		string CommandText {
			get;
			[param: In()]
			set;
		}
		[Browsable(false)]
		int CommandTimeout {
			get;
			set;
		}
		[Browsable(false)]
		WordBool Prepared {
			get;
			set;
		}
		/// <summary>
		/// RecordsAffected comes back through out, while Parameters is passed by reference as a
		/// variant.
		/// </summary>
		_Recordset Execute([OleVariant()] out object RecordsAffected, [In()] [OleVariant()] ref object Parameters, int Options);
		_Parameter CreateParameter([In()] string Name, [TOleEnum()] uint Type_, [TOleEnum()] uint Direction, int Size, [OleVariant()] object Value);
		[Browsable(false)]
		Parameters Parameters {
			get;
		}
		[Browsable(false)]
		[TOleEnum()]
		uint CommandType {
			[return: TOleEnum()]
			get;
			[param: TOleEnum()]
			set;
		}
		[Browsable(false)]
		string Name {
			get;
			[param: In()]
			set;
		}
		[Browsable(false)]
		int State {
			get;
		}
		void Cancel();
	}
}
